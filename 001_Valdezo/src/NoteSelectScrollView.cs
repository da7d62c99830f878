/*
 * Builds a horizontal row of clickable file-name labels for choosing a note data file, then loads
 * MenuScene once one is picked. Start adds the built-in TextAsset files, then the saved file
 * paths, then a final Random entry, each through AddLabel, which clones the label prefab, widens
 * the grid cell, moves the label under the scroll view and wires its click to onListButtonClick.
 * The choice travels through the static NoteDataFileManager.SelectedString, which AddLabel also
 * reads to highlight the current selection.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using Valdezo.Game.NoteData;
using Valdezo.Utility;

public class NoteSelectScrollView : MonoBehaviour
{
	//ドラッガブルスクロールビュー
	public UIScrollView draggablescrollView_;

    //データ管理クラス
    public NoteDataFileManager noteDataFileManager_;

    //UILabelオブジェクト
    public GameObject uiLabelObj_;

    //スクロールバー用
    public UIScrollBar uiScrollBar_;

    //ラベルリスト
    List<GameObject> labelList_ = new List<GameObject>();

    /// <summary>
    /// Start takes the first UIGrid among the children; with none, indexing the empty array throws
    /// before any label is made.
    /// </summary>
    void Start()
    {
        //UIGridを取得
        UIGrid grid = base.gameObject.GetComponentsInChildren<UIGrid>()[0];
        // pos is passed by ref to every AddLabel call, so its x keeps growing from label to label.
        Vector3 pos = Vector3.zero;
        int index = 0;

        //初めから設定されているゲームデータを追加
        foreach (TextAsset noteDataFile in noteDataFileManager_.GetFiles())
        {
            // Built-in files use their asset name both as the label's name and as its visible
            // text.
            AddLabel(index, noteDataFile.name, ref grid, ref pos, noteDataFile.name);
            index++;
        }

        //保存先のファイルを追加（表示文字は先頭の保存先パスを除いたもの）
        foreach (string filePath in noteDataFileManager_.filePathList_)
        {
            // The visible text drops the first (persistent data path length + 4) characters, while
            // the full path stays the label's name; e.g. with a 20-character data path and a
            // 30-character filePath, Substring(24, 6) keeps the last 6 characters.
            string asume = filePath.Substring(FileUtility.GetPersistentDataPath().Length + 4, filePath.Length - FileUtility.GetPersistentDataPath().Length - 4);
            AddLabel(index, filePath, ref grid, ref pos, asume);
            index++;
        }

        //最後にランダム生成、処理を追加
        AddLabel(index, "Random", ref grid, ref pos, "Random");

        //ビューの再配置を行う
        grid.repositionNow = true;
    }

    /// <summary>
    /// 読み込む譜面ファイル名の選択ボタン.
    /// </summary>
    /// <param name="gameObj">The game object.</param>
    public void onListButtonClick(GameObject gameObj)
    {
        //UILabelの情報を取得
        UILabel label = gameObj.GetComponent<UILabel>();
        // The clicked object is the one ListLabelScript put into the delegate's first parameter,
        // and its name is the file name, full saved path or Random set by AddLabel; the scene
        // loads even if no UILabel is found.
        if (label != null)
        {
			NoteDataFileManager.SelectedString = label.name;
        }

		//シーン遷移
		SceneManager.LoadScene("MenuScene");
    }

    /// <summary>
    /// ランダム生成の場合の遷移処理.
    /// </summary>
    public void OnRandomButtonClick()
    {
        //ランダム生成設定にする
        NoteDataFileManager.SelectedString = "Random";

        //シーン遷移
		SceneManager.LoadScene("MenuScene");
    }

    //ラベルを設定する関数
    private void AddLabel(int index, string name, ref UIGrid grid, ref Vector3 pos, string visibleText)
    {
        //ラベルオブジェクトのクローンを作成
        GameObject label = Instantiate(uiLabelObj_) as GameObject;

        //ラベルのUILabelを取得
        UILabel labelObj = label.GetComponent("UILabel") as UILabel;

        //表示文字を設定
        labelObj.text = visibleText + " ,";

        //ラベルの名前を設定
        labelObj.name = name;

        //親に設定する
        label.transform.parent = grid.transform;

        //x幅の大きさを設定する
        if (grid.cellWidth < labelObj.printedSize.x)
        {
            // cellWidth only grows, so after every label it equals the widest printed label width
            // seen so far.
            grid.cellWidth = labelObj.printedSize.x;
        }

        //親を変更する。実はスクロールしたらクリッピングの外に出ないようにするためのクリッピングの箇所の子にしているだけです√(о´∀`о)
        label.transform.parent = draggablescrollView_.transform;

        //ポジションを原点にする
        label.transform.position = Vector3.zero;

        //スケールを1に戻す
        label.transform.localScale = Vector3.one;

        //回転を0に戻す
        label.transform.localRotation = Quaternion.identity;

        //リストに今回作ったラベルを追加
        labelList_.Add(label);

        //X座標をずらして初期位置を設定
        ListLabelScript labelPosScript = label.GetComponent("ListLabelScript") as ListLabelScript;
        // Each label's x is the running sum of (its width + 2), so even the first label sits one
        // width right of the origin; e.g. widths 100 and 80 give x = 102 and 184.
        // ListLabelScript.Start later applies this as the local position, replacing the zero
        // position set above.
        pos.x += (labelObj.localSize.x + 2);
        labelPosScript.SetInitializePosition(pos);

        //スクロールビューの設定
        labelPosScript.uiScrollView_ = draggablescrollView_;

        //ボタンのコールバック登録
        EventDelegate onClickCallback = new EventDelegate(this, "onListButtonClick");
        // ListLabelScript.OnListButtonClick writes the label's GameObject into parameter 0 of this
        // delegate before executing it, which is how onListButtonClick gets its argument.
        labelPosScript.clickEventDelegate_ = onClickCallback;

        //選択された項目とボタンの項目が同じなら色つける
        UIButton btn = label.gameObject.GetComponent<UIButton>();
        // The entry whose name equals the current selection gets magenta as its default colour and
        // every other entry black; the Random entry matches when Random was chosen.
        if (name == NoteDataFileManager.SelectedString)
        {
            btn.defaultColor = Color.magenta;
        }
        else
        {
            btn.defaultColor = Color.black;
        }
    }
}

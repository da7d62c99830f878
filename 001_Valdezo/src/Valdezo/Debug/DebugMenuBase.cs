using UnityEngine;
using System.Collections.Generic;


namespace Valdezo.Debug
{
    public class DebugMenuBase : MonoBehaviour
    {
        /// <summary>
        /// デバッグメニューでのメニュー名
        /// </summary>
        public string menuName = string.Empty;
        /// <summary>
        /// 表示されるラベル名
        /// </summary>
        public string menuLabel = string.Empty;
        /// <summary>
        /// 設定シーン CutIn 後の 詳細設定画面のラベル
        /// </summary>
        public string panelName = string.Empty;
        /// <summary>
        /// 設定中のラベル 番号だけ表示したい場合は selectedIndex、名称だけ欲しい場合は selectedName で取得してください
        /// </summary>
        public string selectedLabel = string.Empty;
        /// <summary>
        /// 設定中の番号 0 始まり
        /// </summary>
        public int selectedIndex = 0;
        /// <summary>
        /// 設定中の名称
        /// </summary>
        public string selectedName = string.Empty;
        /// <summary>
        /// 表示 parent
        /// </summary>
        public GameObject parentObj;

        private UIButton tempButton;

        public DebugMenuBase()
        {

        }
        public DebugMenuBase( string name, string label )
        {
            menuName = name;
            menuLabel = label;
        }

        /// <summary>
        /// 設定時に呼ばれる
        /// 設定した時の設定中のラベルを取得しておく
        /// </summary>
        public void SetLabel()
        {
            // Must run from a UIButton click, since it reads UIButton.current.
            var button = UIButton.current;

            Color pressColor = Color.red;
            // The highlight colour is taken from the button just pressed, so the previous button
            // gets back this button's colour, not its own.
            Color beforeColor = button.defaultColor;

            UILabel label = button.GetComponent<UILabel>();
            selectedLabel = label.text;
            if ( button != tempButton )
            {
                button.defaultColor = pressColor;
                if ( tempButton != null )
                {
                    tempButton.defaultColor = beforeColor;
                }
            }
            tempButton = button;

            // A label is read as "index:name", e.g. "003:Fast" gives 3 and "Fast". It must start
            // with an integer or Parse throws; with no colon the name stays empty.
            var arr = selectedLabel.Split( ':' );
            selectedIndex = int.Parse( arr[ 0 ] );
            selectedName = string.Empty;

            if ( arr.Length != 1 )
            {
                if ( arr[ 1 ] != null )
                {
                    selectedName = arr[ 1 ];
                }
            }
        }

        public virtual void OnSetup( GameObject parent )
        {
        }

        public virtual void OnCleanup()
        {
        }

        /// <summary>
        /// 各々のメニュー選択時に呼ばれる
        /// </summary>
        public virtual void OnClick()
        {
        }

        /// <summary>
        /// 基本 ラベルを選択して設定する場合に使われるメソッド
        /// パネル上に表示するものをリストで渡すと、パネルを表示してくれる
        /// リストから選んだものを取得したい場合は上の selectedLabel でとれます
        /// </summary>
        /// <param name="parent"> パネルを表示するオブジェクト </param>
        /// <param name="name"> パネルにつける名前 </param>
        /// <param name="itemlist"> パネルで表示するリスト </param>
        /// <param name="position"> 表示位置 </param>
        /// <param name="ev"></param>
        protected void MakeDebugPanel( GameObject parent, string name, List<string> itemList, Vector3 position, EventDelegate ev )
        {
            // Converts to an array and passes on, so both overloads build the same panel.
            var array = new string[ itemList.Count ];
            for ( int i = 0; i < itemList.Count; ++i )
            {
                array[ i ] = itemList[ i ];
            }
            MakeDebugPanel( parent, name, array, position, ev );
        }

        /// <summary>
        /// 基本 ラベルを選択して設定する場合に使われるメソッド
        /// パネル上に表示するものを配列で渡すと、パネルを表示してくれる
        /// 配列から選んだものを取得したい場合は上の selectedLabel でとれます
        /// </summary>
        /// <param name="parent"> パネルを表示するオブジェクト </param>
        /// <param name="name"> パネルにつける名前 </param>
        /// <param name="list"> パネルで表示する配列 </param>
        /// <param name="position"> 表示位置 </param>
        /// <param name="ev"></param>
        protected void MakeDebugPanel( GameObject parent, string name, string[] list, Vector3 position, EventDelegate ev )
        {
            // Remembers the panel name and parent so RewriteLabel can find this panel again later.
            panelName = name;
            parentObj = parent;
            var panel = ( GameObject )Resources.Load( "Prefab/Debug/DebugGridMenu" );
            var go = ( GameObject )Instantiate( panel, new Vector3( 0, 0, 0 ), Quaternion.identity );

            go.transform.SetParent( parent.transform );
            go.transform.localScale = new Vector3( 1, 1, 1 );
            go.transform.localPosition = position;
            go.name = name;

            var buttonObj = ( GameObject )Resources.Load( "Prefab/Debug/LeftLabelButton" );

            var scrollView = go.transform.FindChild( "ScrollView" );
            var grid = ( scrollView ).transform.FindChild( "Grid" );

            for ( int j = 0; j < list.Length; ++j )
            {
                var menu = ( GameObject )Instantiate( buttonObj, new Vector3( 0, 0, 0 ), Quaternion.identity );

                //生成したオブジェクトをグリッドの子にセットします
                ( grid ).gameObject.GetComponent<UIGrid>().AddChild( menu.transform );
                menu.transform.localScale = new Vector3( 1, 1, 1 );
                // Each item is named by its text, which is how UpdateLabelOnDebugPanel finds it by
                // its old text.
                menu.name = list[ j ];
                menu.GetComponent<UILabel>().text = list[ j ];
                // Every item shares the same delegate; SetLabel tells them apart through
                // UIButton.current.
                menu.GetComponent<UIButton>().onClick.Add( ev );
            }
        }

        /// <summary>
        /// すでに出ているパネル上のラベルテキストを変更する場合に呼ばれる
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="panelName"></param>
        /// <param name="oldText"></param>
        /// <param name="newText"></param>
        protected void UpdateLabelOnDebugPanel( GameObject parent, string panelName, string oldText, string newText )
        {
            var panel = parent.transform.FindChild( panelName );
            var scrollView = ( panel ).transform.FindChild( "ScrollView" );
            var grid = ( scrollView ).transform.FindChild( "Grid" );
            var item = ( grid ).transform.FindChild( oldText );

            // An item missing from the grid is skipped; the panel, scroll view and grid still have
            // to exist.
            if ( item != null )
            {
                ( item ).GetComponent<UILabel>().text = newText;
                item.name = newText;
            }
        }

        /// <summary>
        /// 既にメニューで設定したデバッグラベルを上書きしたい場合に使用
        /// アプリが続いている間だけ有効
        /// </summary>
        /// <param name="newLabel"> 新しく表示したいラベル名 </param>
        protected void RewriteLabel( string newLabel )
        {
            var panel = parentObj.transform.FindChild( panelName );
            var scrollView = ( panel ).transform.FindChild( "ScrollView" );
            var grid = ( scrollView ).transform.FindChild( "Grid" );

            foreach ( Transform t in grid.transform )
            {
                // Matches the part before the colon against the zero-padded index, e.g. 3 as "003".
                // Only the item whose name starts with "003" before any colon is rewritten.
                if ( t.name.Split( ':' )[ 0 ] == selectedIndex.ToString( "000" ) )
                {
                    var rewriteName = selectedIndex.ToString( "000" ) + ":" + newLabel;
                    t.GetComponent<UILabel>().text = rewriteName;
                    t.name = rewriteName;
                }
            }
        }
    }
}

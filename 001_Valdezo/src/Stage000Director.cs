/*
 * Lights a row of stage line renderers according to the combo count. Start looks for fifteen
 * children named with the prefix and a two-digit index from 00 to 14. It logs and skips any child
 * that is missing or has no Renderer, so the list can hold fewer than fifteen entries. While
 * isRender_ is set, Update redraws the lines each frame from currentComboCount_. UnRenderAll
 * clears the flag and hides every line.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Debug;

public class Stage000Director : MonoBehaviour
{
    private const int MaxLine_ = 15;

    private List<Renderer> rendererList_ = new List<Renderer>();

    private const string PartsPartName_ = "stage_000_line_";

    public bool isRender_ { get; set; }

    public int currentComboCount_ { get; set; }


    void Start()
    {
        Transform rootTransform = this.transform;

        // 描写パーツを作成
        for (int index = 0; index < MaxLine_; index++)
        {
            Transform rankTransform = rootTransform.FindChild(PartsPartName_ + index.ToString("00"));

            if (rankTransform == null)
            {
                Log.Error("Stage000 Line is not Found index: " + index);

                continue;
            }

            var gameObject = rankTransform.gameObject;

            var renderer = gameObject.GetComponentInChildren<Renderer>();

            if (renderer == null)
            {
                Log.Error("Stage000 Line is not Have Renderer index: " + index);

                continue;
            }

            rendererList_.Add(renderer);
        }
    }

    void Update()
    {
        if (isRender_ == false)
        {
            return;
        }

        ExecuteRenderLine(currentComboCount_);
    }

    public void ExecuteRenderLine(int comboCount)
    {
        int count = rendererList_.Count;

        for (int index = 0; index < count; ++index)
        {
            // List positions 2, 5, 8, 11 and 14 stay visible whatever the combo count.
            if (IsDonotUnRenderLine(index))
            {
                rendererList_[index].enabled = true;

                continue;
            }

            // One more line lights per ten combo. A count of 37 gives 3, so positions 0 and 1
            // light alongside the fixed ones; a count of 9 or less lights none of the others.
            int activeLineCount = comboCount / 10;

            rendererList_[index].enabled = activeLineCount > 0 && activeLineCount > index;
        }
    }

    public void UnRenderAll()
    {
        // Clearing the flag first keeps Update from turning the lines back on next frame; the
        // always-on positions are hidden as well.
        isRender_ = false;

        int count = rendererList_.Count;

        for (int index = 0; index < count; ++index)
        {
            rendererList_[index].enabled = false;
        }
    }

    private bool IsDonotUnRenderLine(int index)
    {
        switch (index)
        {
            case 2:
            case 5:
            case 8:
            case 11:
            case 14:
                {
                    return true;
                }
        }

        return false;
    }

}

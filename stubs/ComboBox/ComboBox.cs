// Stand-in for the uGUI ComboBox asset: a drop-down list that holds its items, shows each as a button, and runs the
// chosen item's OnSelect and its own OnSelectionChanged when an item is selected.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ComboBox : MonoBehaviour
{
    public Action<int> OnSelectionChanged;

    readonly List<ComboBoxItem> items_ = new List<ComboBoxItem>();
    int selectedIndex_ = -1;

    public int SelectedIndex
    {
        get { return selectedIndex_; }
        set
        {
            if (value < 0 || value >= items_.Count) return;
            selectedIndex_ = value;
            if (items_[value].OnSelect != null) items_[value].OnSelect();
            if (OnSelectionChanged != null) OnSelectionChanged(value);
        }
    }

    /// <summary>Adds the items, each shown in the drop-down as a button named by its caption that selects it.</summary>
    public void AddItems(params ComboBoxItem[] items)
    {
        foreach (var item in items)
        {
            int index = items_.Count;
            items_.Add(item);
            var entry = new GameObject(item.Caption);
            entry.transform.SetParent(transform, false);
            EventDelegate.Add(entry.AddComponent<UIButton>().onClick, () => SelectedIndex = index);
        }
    }
}

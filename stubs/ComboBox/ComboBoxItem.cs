// Stand-in for the uGUI ComboBox asset: one item of a ComboBox, its caption and selection callback.
using System;

public class ComboBoxItem
{
    public string Caption;
    public Action OnSelect;

    public ComboBoxItem(string caption)
    {
        Caption = caption;
    }
}

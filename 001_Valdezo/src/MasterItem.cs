/*
 * Serializable master row giving an item id its name.
 */
using System;

[Serializable]
public class MasterItem {
    public int Item_id;
    public string Name;
}

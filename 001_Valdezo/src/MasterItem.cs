using System;

[Serializable]
public class MasterItem {
}

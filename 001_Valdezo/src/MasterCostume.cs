using System;

[Serializable]
public class MasterCostume {
}

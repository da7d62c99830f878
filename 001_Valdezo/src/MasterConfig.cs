using System;

[Serializable]
public class MasterConfig {
}

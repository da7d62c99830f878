using System;

[Serializable]
public class MasterCardType {
}

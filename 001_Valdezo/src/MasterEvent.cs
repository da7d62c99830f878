using System;

[Serializable]
public class MasterEvent {
}

using System;

[Serializable]
public class MasterBlowSkill {
}

using System;

[Serializable]
public class MasterCardEvolveItemTerms {
}

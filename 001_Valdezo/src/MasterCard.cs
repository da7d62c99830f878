using System;

[Serializable]
public class MasterCard {
}

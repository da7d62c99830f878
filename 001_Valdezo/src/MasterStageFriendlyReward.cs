/*
 * Serializable record holding two int fields, Border and Friendly; no methods.
 */
using System;

[Serializable]
public class MasterStageFriendlyReward {
    public int Border;
    public int Friendly;
}

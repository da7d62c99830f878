/*
 * Serializable class with no fields, so it carries no data.
 */
using System;

[Serializable]
public class MasterLinesAvatarGroup {
}

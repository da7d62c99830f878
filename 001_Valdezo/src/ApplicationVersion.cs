/// <summary>
/// Reports build identity: the running Unity version, plus a branch name and a short commit hash
/// returned as fixed strings.
/// </summary>
public static class ApplicationVersion
{
    public static string GetUnityVersion()
    {
        return UnityEngine.Application.unityVersion;
    }

    public static string GetBranch()
    {
        return "BranchString";
    }

    public static string GetGitShortCommitNo()
    {
        return "ebdefa0";
    }
}

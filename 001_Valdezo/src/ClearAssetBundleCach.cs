/*
 * Exposes one method that empties Unity's cache of downloaded asset bundles.
 */
using UnityEngine;

public class ClearAssetBundleCach : MonoBehaviour
{

    public void ClearChach()
    {
        Caching.CleanCache();

    }


}

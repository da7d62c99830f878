/*
 * Names the hash kinds a call can choose; MD5 is the only one.
 */
namespace TalsaRa
{
    public enum HashType
    {
        MD5,
    }
}

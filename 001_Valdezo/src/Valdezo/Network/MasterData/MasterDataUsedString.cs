/*
 * Declares an empty class in this namespace; it has no members.
 */
namespace Valdezo.Network.MasterData {
    public class MasterDataUsedString {
    }
}

/*
 * Empty PropertyAttribute that tags a serialized field; it carries no data itself.
 */
using UnityEngine;

namespace Valdezo.Common
{
    public class ReadOnlyAttribute : PropertyAttribute
    {
    }
}

/*
 * Minimal contract for a view that can be shown and hidden.
 */
using Valdezo.Common;

namespace Valdezo.Common
{
    public interface ViewImpl
    {
        void Show();
        void Hide();
    }
}

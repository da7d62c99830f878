/*
 * Extends the show and hide view contract with enabling or disabling a button.
 */
using Valdezo.Common;

namespace Valdezo.Common
{
    public interface ButtonImpl : ViewImpl
    {
        void SetButtonEnable(bool isEnable);
    }

}

// Stand-in for the Unity engine: Behaviour, a component that can be switched on and off.
namespace UnityEngine
{
    public partial class Behaviour : Component
    {
        internal bool enabled_ = true;
        internal bool awoken_;
        internal bool onEnabled_;

        public bool enabled
        {
            get { return enabled_; }
            set { if (enabled_ == value) return; enabled_ = value; if (!destroyed_) Engine.EnabledChanged(this); }
        }

        public bool isActiveAndEnabled { get { return enabled_ && gameObject.activeInHierarchy; } }
    }
}

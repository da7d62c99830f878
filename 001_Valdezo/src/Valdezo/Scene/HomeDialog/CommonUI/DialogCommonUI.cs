/*
 * Settings objects that tell each common dialog part what to do on a display. Each one carries a
 * Hide or Show state, and subclasses add a payload: header text, the back button's destination and
 * label, or the message string. The controllers read these from the target display and return
 * early when the state is Hide. All values are fixed in the constructors, and only subclasses can
 * change State_ because its setter is protected.
 */
using Valdezo.Scene.HomeDialog.CommonUI;

namespace Valdezo.Scene.HomeDialog.CommonUI
{
	public class DialogCommonUISetting
	{
		public AbstractHomeDialogCommonUIController.State State_ { get; protected set; }

		public DialogCommonUISetting(AbstractHomeDialogCommonUIController.State state)
		{
			this.State_ = state;
		}
	}

	public class DialogHeaderSetting : DialogCommonUISetting
	{
		public string HeaderString_ { get; private set; }

		public DialogHeaderSetting(AbstractHomeDialogCommonUIController.State state, string header) : base(state)
		{
			this.HeaderString_ = header;
		}
	}

	public class DialogCharacterSetting : DialogCommonUISetting
	{
		public DialogCharacterSetting(AbstractHomeDialogCommonUIController.State state) : base(state)
		{
		}
	}

	public class DialogBeforeDisplayButtonSetting : DialogCommonUISetting
	{
        /// <summary>
        /// 戻り先のディスプレイ
        /// </summary>
        public HomeDialogDisplay TargetBeforeDisplay_ { get; private set; }

        /// <summary>
        /// ボタンにあるラベルの文字列
        /// </summary>
        public string ButtonLabelString_ { get; private set; }


		public DialogBeforeDisplayButtonSetting(AbstractHomeDialogCommonUIController.State state, HomeDialogDisplay display, string label) : base(state)
		{
            this.TargetBeforeDisplay_ = display;
            this.ButtonLabelString_ = label;
		}
	}

	public class DialogMessageSetting : DialogCommonUISetting
	{
		public string MessageString_ { get; private set; }

		public DialogMessageSetting(AbstractHomeDialogCommonUIController.State state, string message) : base(state)
		{
			this.MessageString_ = message;
		}
	}

}

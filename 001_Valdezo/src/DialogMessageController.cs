/*
 * Shows a dialog's message text in a body widget that pops in by scale and collapses at once,
 * through the common-UI controller overrides. A show call reads the target display's message
 * setting, writes its string into the label and grows the body from collapsed to full size with an
 * overshooting ease after the given delay. Hide calls end any running tween and collapse the body
 * immediately. The single nowDoTween_ field holds the last scale tween so every entry point can
 * end it before setting the scale itself.
 */
using Valdezo.Scene.HomeDialog;

using UnityEngine;
using DG.Tweening;

public class DialogMessageController : Valdezo.Scene.HomeDialog.CommonUI.AbstractHomeDialogCommonUIController
{
    public UILabel CachedTextLabel_
    {
        get
        {
            return this.textLabel_;
        }
    }

    [SerializeField]
    private UILabel textLabel_;

    /// <summary>
    /// Last scale tween started by a show method. Kill(true) completes it first, so the scale jumps
    /// to its end value before the caller overwrites it.
    /// </summary>
    private Tweener nowDoTween_;

    private readonly float Duration = 0.5f;


    protected override void Awake()
    {
        base.Awake();
        // Runs after base.Awake, which sets the delay to 0, so this 0.3 s value is what the
        // manager passes back into the show methods.
        this.DelayTimeShow_ = 0.3F;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void Hide()
    {
        if (this.nowDoTween_ != null)
        {
            this.nowDoTween_.Kill(true);
        }

        // X and Y go to 0 while Z stays 1, collapsing the body so the scale tween can grow it from
        // nothing.
        this.CachedBodyWidget_.cachedTransform.localScale = new Vector3(0f, 0f, 1f);
    }

    public override void Show()
    {
        if (this.nowDoTween_ != null)
        {
            this.nowDoTween_.Kill(true);
        }

        this.CachedBodyWidget_.cachedTransform.localScale = Vector3.one;
    }

    public override Tweener ExecHideAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target)
    {
        if (this.nowDoTween_ != null)
        {
            this.nowDoTween_.Kill(true);
        }

        this.Hide();
        return null;
    }

    public override Tweener ExecLastHideAnimation(AbstractDialogDisplay current)
    {
        if (this.nowDoTween_ != null)
        {
            this.nowDoTween_.Kill(true);
        }

        this.Hide();
        return null;
    }

    public override Tweener ExecShowAnimation(AbstractDialogDisplay current, AbstractDialogDisplay target, float delay)
    {
        // With a Hide setting no message is written, and the body keeps the scale left by the
        // preceding hide call.
        if (target.DialogMessageSetting_.State_ == Valdezo.Scene.HomeDialog.CommonUI.AbstractHomeDialogCommonUIController.State.Hide)
        {
            return null;
        }

        if (this.nowDoTween_ != null)
        {
            this.nowDoTween_.Kill(true);
        }

        this.SetMessage(target.DialogMessageSetting_.MessageString_);

        // Scales to 1 over 0.5 s. OutBack overshoots past full size before settling.
        this.nowDoTween_ = this.CachedBodyWidget_.cachedTransform.DOScale(Vector3.one, this.Duration).SetDelay(1).SetEase(Ease.OutBack).SetDelay(delay);
        return this.nowDoTween_;
    }

    public override Tweener ExecFirstShowAnimation(AbstractDialogDisplay target, float delay)
    {
        // Collapses before the state check, so the body is hidden even when the setting is Hide
        // and the method returns early.
        this.Hide();
        if (target.DialogMessageSetting_.State_ == Valdezo.Scene.HomeDialog.CommonUI.AbstractHomeDialogCommonUIController.State.Hide)
        {
            return null;
        }

        this.SetMessage(target.DialogMessageSetting_.MessageString_);

        this.nowDoTween_ = this.CachedBodyWidget_.cachedTransform.DOScale(Vector3.one, this.Duration).SetEase(Ease.OutBack).SetDelay(delay);
        return this.nowDoTween_;
    }

    public void SetMessage(string message)
    {
        this.textLabel_.text = message;
    }
}

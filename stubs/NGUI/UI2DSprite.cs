// Stand-in for NGUI: UI2DSprite, a widget that shows a Unity sprite.
public class UI2DSprite : UIWidget
{
}

namespace Valdezo.Scene.MusicSelect
{
    public class MusicSet
    {
    }
}

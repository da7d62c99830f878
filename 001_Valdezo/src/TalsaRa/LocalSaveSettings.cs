namespace TalsaRa
{
    /// <summary>
    /// How the native platform keeps its data on the device.
    /// </summary>
    public abstract class LocalSaveSettings
    {
        public abstract bool Save<T>(string filePath, T dto);
        public abstract bool Load<T>(string filePath, out T dto);
    }
}

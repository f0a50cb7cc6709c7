namespace Common.Model
{
    /// <summary>
    /// One part of the game model: registers its keys with their defaults and reads the values
    /// back from the settings once they are known.
    /// </summary>
    public abstract class ModelModule
    {
        /// <summary>
        /// The model values, defaults overridden by downloaded ones; set by the ModelManager.
        /// </summary>
        protected internal ModelSettings settings { get; internal set; }

        public abstract void FillModelDescription(ModelDescription descriptions);

        public abstract void OnModelDownloaded();
    }
}

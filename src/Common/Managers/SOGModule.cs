using Common.Model;

namespace Common.Managers
{
    /// <summary>
    /// "See other games": the address of the maker's other games, a string in the model.
    /// </summary>
    public class SOGModule : ModelModule
    {
        private const string SOG_URL_KEY = "sog.url";

        private readonly string _defaultURL;

        public SOGModule(string defaultURL)
        {
            _defaultURL = defaultURL ?? string.Empty;
        }

        public override void FillModelDescription(ModelDescription descriptions)
        {
            descriptions.AddDescription(SOG_URL_KEY, _defaultURL);
        }

        public override void OnModelDownloaded()
        {
        }

        public string GetSOGURL()
        {
            return settings.GetString(SOG_URL_KEY);
        }
    }
}

// Stands in for the game's model server, which answers with tuned values for the model keys.
// It is not reachable here: it answers at once with no values, so the registered defaults stand.
using System;
using System.Collections.Generic;

namespace Common.Model
{
    /// <summary>
    /// Downloads the model values.
    /// </summary>
    public static class ModelServer
    {
        public static void Download(Action<IDictionary<string, string>> onDownloaded)
        {
            onDownloaded(new Dictionary<string, string>());
        }
    }
}

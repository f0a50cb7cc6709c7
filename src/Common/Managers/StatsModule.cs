/*
 * Registers a single stats report timer with the value 60 and reads it back as an int through
 * GetStatsReportTimer. Nothing happens when the model is downloaded.
 */
namespace Common.Managers
{
	using UnityEngine;
	using Model;

	public class StatsModule : ModelModule
	{
		private string keyStatsReportTimer()
		{
			return "stats.report.timer";
		}

		public StatsModule()
		{

		}

		public override void FillModelDescription(ModelDescription descriptions)
		{
			descriptions.AddDescription(keyStatsReportTimer(), 60);
		}

		public override void OnModelDownloaded()
		{

		}

		public int GetStatsReportTimer()
		{
			return settings.GetInt(keyStatsReportTimer());
		}
	}
}

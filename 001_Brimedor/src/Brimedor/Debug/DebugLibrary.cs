using System.Linq;
using TrollsModel.Rules;

namespace Brimedor.Debug {
	/// <summary>
	/// Cheats for the debug panels: progress resets, damage to the vikings, and completing levels,
	/// chapters and campaigns in campaign order.
	/// </summary>
	public static class DebugLibrary {
		/// <summary>
		/// Replaces the progress with a new empty one and saves it.
		/// </summary>
		public static void NullProgressData() {
			GameProgress.Instance.Load(null);
			GameProgress.Instance.SetDirty();
		}

		/// <summary>
		/// Empty progress and no tutorial running.
		/// </summary>
		public static void Reset() {
			Tutorials.CurrentTutorial = null;
			NullProgressData();
		}

		public static void InflictDamageAllVikings(int damage) {
			if (!Stage.HasInstance() || Stage.Instance.Registry == null) {
				return;
			}
			foreach (var viking in Stage.Instance.Registry.FindVikings(Matchers.AllVikingsInGridMatcher).ToList()) {
				viking.Hit(new HitArgs { Damage = damage });
			}
		}

		/// <summary>
		/// Completes every objective of the level being played; score is handed to the stage.
		/// </summary>
		public static void CompleteCurrentLevel(int score) {
			Stage.Instance.DebugCompleteCurrentLevel(score);
		}

		public static void CompleteNextCampaignLevel() {
			var chapter = NextChapter();
			if (chapter != null) {
				Levels.Complete(chapter.LevelNames.First(name => !Levels.IsCompleted(name)));
			}
		}

		public static void CompleteChapter() {
			var chapter = NextChapter();
			if (chapter != null) {
				chapter.LevelNames.ForEach(Levels.Complete);
			}
		}

		public static void CompleteCampaign() {
			var chapter = NextChapter();
			if (chapter != null) {
				Levels.GetCampaign(chapter).Chapters.ForEach(c => c.LevelNames.ForEach(Levels.Complete));
			}
		}

		/// <summary>
		/// The first chapter, in campaign order, with a level not completed yet.
		/// </summary>
		private static CampaignChapterRule NextChapter() {
			return Rules.Campaigns.Values.SelectMany(campaign => campaign.Chapters)
				.FirstOrDefault(chapter => chapter.LevelNames.Any(name => !Levels.IsCompleted(name)));
		}
	}
}

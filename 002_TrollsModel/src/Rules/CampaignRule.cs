using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class CampaignRule : INamedRule, ISortOrder, ILevelContainer, IAnalytics {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public int SortOrder { get; set; }

		[ProtoMember(3)] public List<string> LevelNames { get; set; }

		[ProtoMember(4)] public List<CampaignChapterRule> Chapters;

		[ProtoMember(5)] public int AnalyticsId { get; set; }

		/// <summary>The chapter after the given one in Chapters, or null after the last.</summary>
		public CampaignChapterRule NextChapter(CampaignChapterRule chapter) {
			int index = Chapters == null ? -1 : Chapters.IndexOf(chapter);
			return index >= 0 && index + 1 < Chapters.Count ? Chapters[index + 1] : null;
		}

		/// <summary>The chapter before the given one in Chapters, or null before the first.</summary>
		public CampaignChapterRule PreviousChapter(CampaignChapterRule chapter) {
			int index = Chapters == null ? -1 : Chapters.IndexOf(chapter);
			return index > 0 ? Chapters[index - 1] : null;
		}
	}
}

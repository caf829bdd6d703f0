/*
 * Protobuf definition of a level template: layer, game mode, grid width and height, and the named
 * army, lane, resource, tile map and background, plus objectives, power curves, special enemy
 * weights, music and ambience.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TrollsModel.Rules
{
	[ProtoContract(SkipConstructor = true)]
	public class LevelTemplateRule : INamedRule {
		[ProtoMember(1)] public string Name { get; set; }

		[ProtoMember(2)] public TemplateLayer Layer;

		[ProtoMember(3)] public GameMode Mode;

		[ProtoMember(4)] public int Width;

		[ProtoMember(5)] public int Height;

		[ProtoMember(6)] public string Army;

		[ProtoMember(7)] public string Lane;

		[ProtoMember(8)] public string Resource;

		[ProtoMember(9)] public string TileMap;

		[ProtoMember(10)] public string Background;

		[ProtoMember(11)] public List<string> Objectives;

		[ProtoMember(12)] public List<string> PowerCurves;

		[ProtoMember(13)] public List<EnemyWeightRule> SpecialEnemyWeights;

		/// <summary>
		/// This is an array rather than a list, and it is null when absent.
		/// </summary>
		[ProtoMember(14)] public string[] MusicPlaylist;

		[ProtoMember(15)] public string AmbienceSound;
	}
}

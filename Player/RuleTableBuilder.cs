// Writes the rule tables Assets/Resources/Rules/<Name>.bytes from their readable sources
// Assets/Rules/JsonSource/<Name>.json, through the game's own JSON and protobuf serializers.
// Run: dotnet run --project Player -- --build-rules
using System;
using System.IO;
using System.Linq;
using Brimedor.Storage;
using TrollsModel.Rules;

namespace Player
{
	public static class RuleTableBuilder
	{
		public static int Build()
		{
			var json = new JsonDotNetDataSerializer(RestTools.DefaultJsonSerializationSettings, StorageFormat.Json, "Rules");
			var proto = new ProtoBuffDataSerializer("Rules");
			var read = typeof(JsonDotNetDataSerializer).GetMethods()
				.First(m => m.Name == "Deserialise" && m.GetParameters()[0].ParameterType == typeof(PathType));
			Directory.CreateDirectory(RuleLoaderPaths.BinaryRuleFolderFilepath);
			foreach (var source in Directory.GetFiles(RuleLoaderPaths.JsonSourceFilepath, "*.json").OrderBy(f => f))
			{
				var name = Path.GetFileNameWithoutExtension(source);
				var rules = read.MakeGenericMethod(TableType(name)).Invoke(json, new object[] { PathType.Filepath, source });
				var destination = RuleLoaderPaths.BinaryRuleFolderFilepath + name;
				File.WriteAllBytes(destination + ".bytes", (byte[])proto.Seralize(rules, PathType.Filepath, destination));
				Console.WriteLine("Wrote " + destination + ".bytes");
			}
			return 0;
		}

		/// <summary>The type Rules.LoadAllRules reads a table as: "XRules" holds a RuleDictionary of XRule.</summary>
		private static Type TableType(string name)
		{
			if (name == "GameRules")
			{
				return typeof(GameRules);
			}
			if (name == "LevelRules")
			{
				return typeof(LevelRuleDictionary);
			}
			var ruleName = name.Substring(0, name.Length - 1);
			var rule = typeof(GameRules).Assembly.GetTypes().Single(t => t.Name == ruleName);
			return typeof(RuleDictionary<>).MakeGenericType(rule);
		}
	}
}

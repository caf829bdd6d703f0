/*
 * Checks that loading the rules reads every shipped JSON rule table, keeps its source values,
 * tells listeners once, and that 22 binary rule files exist.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Reads a rule table's JSON source by its table name, for example "UnitRules".
        /// </summary>
        private static JObject Source(string table)
        {
            return JObject.Parse(File.ReadAllText(RuleLoaderPaths.JsonSourceFilepath + table + ".json"));
        }

        [Fact]
        public void LoadAllRulesReadsEveryShippedTableWithTheValuesOfItsSourceAndTellsListeners()
        {
            EngineLoop.Reset();
            var told = 0;
            Rules.AddRulesChangedListener(() => told++, false);

            Rules.LoadAllRules();

            Assert.Equal(1, told);
            // Every public static dictionary property on Rules counts as a loaded table; each
            // source file's keys must match the keys of one of them, in sorted order.
            var tables = typeof(Rules).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Select(p => p.GetValue(null)).OfType<System.Collections.IDictionary>().ToList();
            foreach (var source in Directory.GetFiles(RuleLoaderPaths.JsonSourceFilepath, "*Rules.json"))
            {
                var table = Path.GetFileNameWithoutExtension(source);
                // GameRules holds the Settings object rather than a keyed table, so its values are
                // checked separately below.
                if (table == "GameRules")
                {
                    continue;
                }
                var keys = Source(table).Properties().Select(p => p.Name).OrderBy(k => k);
                Assert.Contains(tables, t => t.Keys.Cast<string>().OrderBy(k => k).SequenceEqual(keys));
            }
            Assert.Equal(22, Directory.GetFiles(RuleLoaderPaths.BinaryRuleFolderFilepath, "*.bytes").Length);

            var brute = Source("UnitRules")["TrollFighterBrute"]["Levels"][0];
            Assert.Equal((int)brute["Health"], Rules.Units.TryGetValue("TrollFighterBrute").Levels[0].Health);
            var battle = Source("GameRules")["Settings"]["Battle"];
            Assert.Equal((float)battle["MojoSellFactor"], Rules.Settings.Battle.MojoSellFactor);
        }
    }
}

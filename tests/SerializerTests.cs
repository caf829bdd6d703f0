/*
 * Round-trips rule tables and a save game through Protobufs.Serializer and compares the result
 * with the input as JSON text, so any field lost or changed by the serializer shows up as a
 * mismatch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using TrollsModel;
using TrollsModel.Rules;
using Xunit;

namespace Tests
{
    /// <summary>Round trips through the precompiled TrollsSerializer, as Rules and the storage serializers use it.</summary>
    public class SerializerTests
    {
        /// <summary>
        /// Writes the value to a memory stream, rewinds it and reads it into a fresh T; without the
        /// rewind the read would begin at the end of the stream.
        /// </summary>
        private static T RoundTrip<T>(T value) where T : new()
        {
            var stream = new MemoryStream();
            Protobufs.Serializer.Serialize(stream, value);
            stream.Position = 0;
            return (T)Protobufs.Serializer.Deserialize(stream, new T(), typeof(T));
        }

        /// <summary>
        /// Comparing JSON text gives a deep comparison for model classes that don't override
        /// Equals.
        /// </summary>
        private static void AssertEqual(object expected, object actual)
        {
            Assert.Equal(JsonConvert.SerializeObject(expected), JsonConvert.SerializeObject(actual));
        }

        [Fact]
        public void RuleTableWithNestedMessagesDictionariesEnumsAndListsComesBackEqual()
        {
            var units = new RuleDictionary<UnitRule>();
            units.Add("TrollFighterBrute", new UnitRule
            {
                Name = "TrollFighterBrute",
                Side = UnitSide.Trolls,
                Class = UnitClass.Barrier,
                Width = 1.5f,
                Categories = new List<string> { "Melee", "Ground" },
                Renderers = new Dictionary<string, string> { { "Body", "Brute" } },
                Levels = new List<UnitLevelRule>
                {
                    new UnitLevelRule
                    {
                        // The nested level, ability and targeting messages and their enums
                        // exercise the serializer's handling of messages inside dictionaries
                        // inside lists.
                        Index = 1,
                        Health = 120,
                        Abilities = new Dictionary<string, AbilityRule>
                        {
                            {
                                "Smash", new AbilityRule
                                {
                                    Cooldown = 2f,
                                    Targeting = new TargetingRule { Selection = TargetingSelectionType.Front, Side = UnitSideTargeting.Source, Height = 1 },
                                }
                            },
                        },
                    },
                },
            });

            var read = RoundTrip(units);

            // A direct check on the deepest enum comes before the whole-graph comparison, so a
            // failure points at the nested value.
            Assert.Equal(TargetingSelectionType.Front, read["TrollFighterBrute"].Levels[0].Abilities["Smash"].Targeting.Selection);
            AssertEqual(units, read);
        }

        [Fact]
        public void SaveGameComesBackEqual()
        {
            // The army's empty unit string, dictionaries with string and enum keys, and UTC
            // DateTimes must all come back unchanged.
            var progress = new GameProgressData
            {
                LevelsCompleted = new List<string> { "Tutorial1_1" },
                LevelsUnlocked = new List<string> { "Tutorial1_1", "Forest1_1" },
                Armies = new List<ArmyData> { new ArmyData { Name = "Default", Units = new List<string> { "TrollSlingshotMulti", "" } } },
                Tutorial = new TutorialData(),
                VikingKillCounts = new Dictionary<string, int> { { "VikingRunner", 7 } },
                LevelTypeWinCounts = new Dictionary<LevelType, int> { { LevelType.Campaign, 2 } },
                ViewedLocations = new List<LocationType> { LocationType.UGVillage },
                LastPlayedStageName = "Forest1_1",
                UtcCreatedTime = new DateTime(2026, 12, 1, 8, 0, 0, DateTimeKind.Utc),
            };
            // Json.NET writes a UTC DateTime with a Z suffix, so a value whose Kind changes on the
            // round trip would fail the JSON comparison.
            progress.Tutorial.LastCompletedUtcTimes["Welcome"] = new DateTime(2026, 12, 2, 9, 30, 0, DateTimeKind.Utc);

            AssertEqual(progress, RoundTrip(progress));
        }
    }
}

/*
 * Converts a ServerRules object and its nested SettingsRule to and from the protobuf wire format
 * using direct protobuf-net reader and writer calls. Write(ServerRules) emits each rule dictionary
 * as a run of length-delimited key/value entries under its own field number (1–7, 10 and 12), the
 * settings block as one nested message under field 8, and a list of integers under field 11.
 * Read(ServerRules) walks the same field numbers back, creating the target object lazily and
 * merging into any collections it already holds. Single dictionary entries and nested rule objects
 * go to other Write and Read overloads of this partial class, so the field numbers here must agree
 * with those overloads and with each other. Write(SettingsRule) fills in the body of the field-8
 * sub-item that Write(ServerRules) opens and closes around it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

public sealed partial class TrollsSerializer : TypeModel
{
    /// <summary>
    /// Writes every non-null collection of the rules in ascending field-number order. A null
    /// collection and an empty one both produce no bytes, so a reader cannot tell them apart
    /// afterwards. Field 9 is never emitted by this method.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.ServerRules rules, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact ServerRules type is accepted. An instance of a derived class makes
        // protobuf-net throw instead of being written as a plain ServerRules, which would leave
        // out any members the derived class adds.
        if (rules.GetType() != typeof(global::TrollsModel.Rules.ServerRules)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.ServerRules), rules.GetType());
        // The property is read once into a local, so the null check and the loop below work on the
        // same dictionary instance.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule> achievements = rules.Achievements;
        // A null dictionary emits nothing at all, not even an empty marker.
        if (achievements != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule> dictionary = achievements;
            // The cast relies on RuleDictionary being a Dictionary<string, AchievementRule>, and
            // the loop then uses that class's enumerator. Entries come out in the dictionary's own
            // enumeration order, not sorted by key, so equal rule sets need not serialize to
            // identical bytes.
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.AchievementRule>)dictionary)
            {
                // Each pair becomes one more occurrence of field 1 with wire type String
                // (length-delimited). This is the usual protobuf map layout: a repeated sequence
                // of small key/value messages rather than one container message.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                // A KeyValuePair is a struct, so null is passed as the instance. The token
                // returned here ties this StartSubItem to the EndSubItem below, and the pair must
                // be closed before the next field header is written.
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                // The pair overload elsewhere in this class writes the string key and the
                // AchievementRule value inside this sub-item.
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Campaign rules use the same map layout as achievements, under field 2.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule> campaigns = rules.Campaigns;
        if (campaigns != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule> dictionary = campaigns;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.CampaignRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Building rules follow the same pattern under field 3.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule> buildings = rules.Buildings;
        if (buildings != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule> dictionary = buildings;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.BuildingRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Levels is typed as LevelRuleDictionary rather than RuleDictionary<LevelRule>. It is
        // still enumerated through a Dictionary<string, LevelRule> cast and written as field-4
        // entries.
        global::TrollsModel.Rules.LevelRuleDictionary levels = rules.Levels;
        if (levels != null)
        {
            global::TrollsModel.Rules.LevelRuleDictionary dictionary = levels;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LevelRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Level templates are written as field-5 map entries.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule> levelTemplates = rules.LevelTemplates;
        if (levelTemplates != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule> dictionary = levelTemplates;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LevelTemplateRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Resource rules are written as field-6 map entries.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule> resources = rules.Resources;
        if (resources != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule> dictionary = resources;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.ResourceRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Upgrade rules are written as field-7 map entries, the last of the consecutive map fields
        // before settings.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule> upgrades = rules.Upgrades;
        if (upgrades != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule> dictionary = upgrades;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.UpgradeRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Settings is a single nested message under field 8, written once rather than once per
        // entry.
        global::TrollsModel.Rules.SettingsRule settings = rules.Settings;
        if (settings != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
            // Unlike the pair entries, the SettingsRule object itself is handed to StartSubItem,
            // since it is a reference instance.
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(settings, writer);
            Write(settings, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Field 9 is skipped; timed events use field 10 with the same map layout as the other
        // dictionaries.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> timedEvents = rules.TimedEvents;
        if (timedEvents != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> dictionary = timedEvents;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.TimedEventRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // FreeLevel1Speedup is written unpacked: every integer gets its own field-11 header with
        // wire type Variant. For example, [5, 0, 12] produces three header/value pairs. Zeros are
        // written too, because nothing inside the loop filters default values.
        global::System.Collections.Generic.List<int> freeLevel1Speedup = rules.FreeLevel1Speedup;
        if (freeLevel1Speedup != null)
        {
            global::System.Collections.Generic.List<int> list = freeLevel1Speedup;
            foreach (int item in list)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
                // WriteInt32 encodes the value as a varint. A negative number is sign-extended and
                // takes ten bytes on the wire.
                global::ProtoBuf.ProtoWriter.WriteInt32(item, writer);
            }
        }
        // Level rewards use field 12, the highest field this method writes.
        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelRewardRule> levelRewards = rules.LevelRewards;
        if (levelRewards != null)
        {
            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelRewardRule> dictionary = levelRewards;
            foreach (global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRewardRule> item in (global::System.Collections.Generic.Dictionary<string, global::TrollsModel.Rules.LevelRewardRule>)dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
    }

    /// <summary>
    /// Reads fields until the enclosing message or the input ends. It fills the passed rules
    /// object, or creates one when that argument is null, and it never returns null. A non-null
    /// argument is updated in place and the same reference is returned.
    /// </summary>
    private static global::TrollsModel.Rules.ServerRules Read(global::TrollsModel.Rules.ServerRules rules, global::ProtoBuf.ProtoReader reader)
    {
        int field;
        // ReadFieldHeader yields the next field number, or zero at the end of the current sub-item
        // or input, which ends the loop. Fields may arrive in any order and each case handles one
        // field number.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                case 1:
                    {
                        // Creation is repeated in every case so that the object exists before any
                        // member is touched, whichever field happens to come first.
                        if (rules == null)
                        {
                            // GetUninitializedObject allocates without running any ServerRules
                            // constructor, so field initializers do not run and every field starts
                            // at its default value (null or zero) until the data supplies one.
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            // The new instance is registered with the reader right after creation,
                            // before any of its members are read.
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule> achievements = rules.Achievements;
                        // The existing value remembers which dictionary the object held before
                        // this field was read. It is used at the end of the case to decide whether
                        // the property setter must be called.
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule> existing = achievements;
                        // A missing dictionary is replaced by a fresh one. An existing one is
                        // appended to, so entries already present are kept and merged with the
                        // incoming ones.
                        if (achievements == null)
                        {
                            achievements = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule>();
                        }
                        // The current field number is remembered so the loop below can keep
                        // consuming consecutive entries that carry the same field.
                        int fieldNumber = reader.FieldNumber;
                        // Each iteration reads one length-delimited entry. For example, the
                        // headers 1, 1, 1, 3 yield three achievements here. The header for field 3
                        // is left unread and is handled by the outer loop on its next pass.
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule> target = achievements;
                            // The entry starts as a default pair with a null key and a null value,
                            // and the pair reader returns the filled pair.
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule> seed = empty;
                            // StartSubItem limits the reader to this entry's declared length, so
                            // the pair reader stops at the entry's end. EndSubItem must follow to
                            // restore the outer limit before the next header is read.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // The entry is then added through ICollection<KeyValuePair>.Add, which
                            // for a Dictionary rejects a key that is already present with an
                            // ArgumentException instead of overwriting it. This also applies to
                            // keys that were already in a dictionary being merged into.
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // If the dictionary already existed, the entries went straight into it and
                        // existing equals achievements, so the result becomes null and the setter
                        // is skipped. For example, when Achievements was null beforehand, existing
                        // is null and the new dictionary differs from it, so rules.Achievements
                        // receives the new dictionary.
                        achievements = ((existing == achievements) ? null : achievements);
                        if (achievements != null)
                        {
                            rules.Achievements = achievements;
                        }
                        break;
                    }
                // Campaign entries in field 2 go through the same steps: lazy creation of the
                // object, batch reading of consecutive entries, and assignment only of a newly
                // created dictionary.
                case 2:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule> campaigns = rules.Campaigns;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule> existing = campaigns;
                        if (campaigns == null)
                        {
                            campaigns = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule> target = campaigns;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // As with achievements, a dictionary the object already held was filled in
                        // place and needs no setter call.
                        campaigns = ((existing == campaigns) ? null : campaigns);
                        if (campaigns != null)
                        {
                            rules.Campaigns = campaigns;
                        }
                        break;
                    }
                // Building entries in field 3 follow the same steps.
                case 3:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule> buildings = rules.Buildings;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule> existing = buildings;
                        if (buildings == null)
                        {
                            buildings = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule> target = buildings;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        buildings = ((existing == buildings) ? null : buildings);
                        if (buildings != null)
                        {
                            rules.Buildings = buildings;
                        }
                        break;
                    }
                // Level entries in field 4 are collected into a LevelRuleDictionary, created with
                // its parameterless constructor when the object has none yet.
                case 4:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.LevelRuleDictionary levels = rules.Levels;
                        global::TrollsModel.Rules.LevelRuleDictionary existing = levels;
                        if (levels == null)
                        {
                            levels = new global::TrollsModel.Rules.LevelRuleDictionary();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.LevelRuleDictionary target = levels;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // A LevelRuleDictionary that already existed keeps the new entries without
                        // a setter call. Only a freshly created one is assigned to rules.Levels.
                        levels = ((existing == levels) ? null : levels);
                        if (levels != null)
                        {
                            rules.Levels = levels;
                        }
                        break;
                    }
                // Level-template entries in field 5 follow the same batch-read pattern.
                case 5:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule> levelTemplates = rules.LevelTemplates;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule> existing = levelTemplates;
                        if (levelTemplates == null)
                        {
                            levelTemplates = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule> target = levelTemplates;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        levelTemplates = ((existing == levelTemplates) ? null : levelTemplates);
                        if (levelTemplates != null)
                        {
                            rules.LevelTemplates = levelTemplates;
                        }
                        break;
                    }
                // Resource entries in field 6 follow the same batch-read pattern.
                case 6:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule> resources = rules.Resources;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule> existing = resources;
                        if (resources == null)
                        {
                            resources = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule> target = resources;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        resources = ((existing == resources) ? null : resources);
                        if (resources != null)
                        {
                            rules.Resources = resources;
                        }
                        break;
                    }
                // Upgrade entries in field 7 follow the same batch-read pattern.
                case 7:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule> upgrades = rules.Upgrades;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule> existing = upgrades;
                        if (upgrades == null)
                        {
                            upgrades = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule> target = upgrades;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        upgrades = ((existing == upgrades) ? null : upgrades);
                        if (upgrades != null)
                        {
                            rules.Upgrades = upgrades;
                        }
                        break;
                    }
                // Field 8 holds the settings block as a single nested message rather than a run of
                // entries.
                case 8:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        // The current Settings object is passed to the settings reader, so a
                        // field-8 message merges into it rather than starting from scratch.
                        global::TrollsModel.Rules.SettingsRule existing = rules.Settings;
                        // The sub-item bounds keep the settings reader inside field 8's length, so
                        // it stops at the end of that nested message.
                        global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                        global::TrollsModel.Rules.SettingsRule read = Read(existing, reader);
                        global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        global::TrollsModel.Rules.SettingsRule settings = read;
                        // Whatever the settings reader returns is stored when it is non-null. A
                        // null result leaves the existing Settings untouched.
                        if (settings != null)
                        {
                            rules.Settings = settings;
                        }
                        break;
                    }
                // Timed-event entries arrive under field 10. Field 9 has no case here and falls
                // through to the default branch.
                case 10:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> timedEvents = rules.TimedEvents;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> existing = timedEvents;
                        if (timedEvents == null)
                        {
                            timedEvents = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> target = timedEvents;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        timedEvents = ((existing == timedEvents) ? null : timedEvents);
                        if (timedEvents != null)
                        {
                            rules.TimedEvents = timedEvents;
                        }
                        break;
                    }
                // Field 11 is a list of integers rather than a map, so it is collected into a
                // List<int>.
                case 11:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        // As with the dictionaries, an existing list is appended to, so values
                        // already in it are kept ahead of the incoming ones.
                        global::System.Collections.Generic.List<int> freeLevel1Speedup = rules.FreeLevel1Speedup;
                        global::System.Collections.Generic.List<int> existing = freeLevel1Speedup;
                        if (freeLevel1Speedup == null)
                        {
                            freeLevel1Speedup = new global::System.Collections.Generic.List<int>();
                        }
                        // Wire type String means packed encoding: one length-delimited block
                        // holding many varints. Any other wire type means each value carries its
                        // own header. Both forms are accepted, although Write in this class emits
                        // only the unpacked form.
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            // In the unpacked form, consecutive field-11 headers are consumed in
                            // one batch. For example, the headers 11, 11, 4 read two integers, and
                            // the field-4 header is left for the outer loop.
                            int fieldNumber = reader.FieldNumber;
                            do
                            {
                                freeLevel1Speedup.Add(reader.ReadInt32());
                            }
                            while (reader.TryReadFieldHeader(fieldNumber));
                        }
                        else
                        {
                            // In the packed form, the whole block is a single sub-item and its
                            // length bounds the loop below.
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            // HasSubValue reports whether any bytes remain inside the packed
                            // block. For example, a block holding the varints 1, 2 and 3 lets the
                            // loop run three times before it stops at the block's end.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                            {
                                freeLevel1Speedup.Add(reader.ReadInt32());
                            }
                            // Closing the sub-item returns the reader to the enclosing message, so
                            // the next header comes from ServerRules again.
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        // The same existing-instance check as for the dictionaries applies: only a
                        // newly created list is assigned to the property.
                        freeLevel1Speedup = ((existing == freeLevel1Speedup) ? null : freeLevel1Speedup);
                        if (freeLevel1Speedup != null)
                        {
                            rules.FreeLevel1Speedup = freeLevel1Speedup;
                        }
                        break;
                    }
                // Level-reward entries in field 12 follow the same batch-read pattern.
                case 12:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelRewardRule> levelRewards = rules.LevelRewards;
                        global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelRewardRule> existing = levelRewards;
                        if (levelRewards == null)
                        {
                            levelRewards = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelRewardRule>();
                        }
                        int fieldNumber = reader.FieldNumber;
                        do
                        {
                            global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelRewardRule> target = levelRewards;
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRewardRule> empty = default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRewardRule>);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRewardRule> seed = empty;
                            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRewardRule> entry = Read(seed, reader);
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRewardRule>>)target).Add(entry);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        levelRewards = ((existing == levelRewards) ? null : levelRewards);
                        if (levelRewards != null)
                        {
                            rules.LevelRewards = levelRewards;
                        }
                        break;
                    }
                // Field numbers without a case, including 9, are stepped over by SkipField
                // according to their wire type. The object is still created first, so a message
                // that holds only unknown fields still yields an instance.
                default:
                    {
                        if (rules == null)
                        {
                            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
                            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                            rules = created;
                        }
                        reader.SkipField();
                        break;
                    }
            }
        }
        // An input with no fields at all never enters the loop body. The object is created here so
        // the caller always receives an instance.
        if (rules == null)
        {
            global::TrollsModel.Rules.ServerRules created = (global::TrollsModel.Rules.ServerRules)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.ServerRules));
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            rules = created;
        }
        // With a non-null argument this is the same reference the caller passed in.
        return rules;
    }

    /// <summary>
    /// Writes the nested settings message in ascending field order. Fields 1 and 7 are never
    /// emitted, and a null member produces no bytes.
    /// </summary>
    private static void Write(global::TrollsModel.Rules.SettingsRule settings, global::ProtoBuf.ProtoWriter writer)
    {
        // As with ServerRules, an instance of a derived type makes protobuf-net throw rather than
        // be written as a plain SettingsRule.
        if (settings.GetType() != typeof(global::TrollsModel.Rules.SettingsRule)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::TrollsModel.Rules.SettingsRule), settings.GetType());
        // The battle rule, when present, is a nested message under field 2 and is written by its
        // own overload.
        global::TrollsModel.Rules.BattleRule battle = settings.Battle;
        if (battle != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(battle, writer);
            Write(battle, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // Experience is a plain Dictionary keyed by the ExperienceEventType enum, so it is
        // enumerated directly without a cast. Each pair becomes a field-3 entry written by the
        // overload for that pair type.
        global::System.Collections.Generic.Dictionary<global::TrollsModel.Rules.ExperienceEventType, int> experience = settings.Experience;
        if (experience != null)
        {
            global::System.Collections.Generic.Dictionary<global::TrollsModel.Rules.ExperienceEventType, int> dictionary = experience;
            foreach (global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Rules.ExperienceEventType, int> item in dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // Starting currencies are keyed by the Currency enum and written as field-4 entries, one
        // sub-item per pair.
        global::System.Collections.Generic.Dictionary<global::TrollsModel.Rules.Currency, int> startingCurrencies = settings.StartingCurrencies;
        if (startingCurrencies != null)
        {
            global::System.Collections.Generic.Dictionary<global::TrollsModel.Rules.Currency, int> dictionary = startingCurrencies;
            foreach (global::System.Collections.Generic.KeyValuePair<global::TrollsModel.Rules.Currency, int> item in dictionary)
            {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
                global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                Write(item, writer);
                global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
            }
        }
        // The time conversion rule, when present, is written as a nested message under field 5.
        global::TrollsModel.Rules.TimeConversionRule timeConversion = settings.TimeConversion;
        if (timeConversion != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(timeConversion, writer);
            Write(timeConversion, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // The gold conversion rule, when present, is written as a nested message under field 6.
        global::TrollsModel.Rules.GoldConversionRule goldConversion = settings.GoldConversion;
        if (goldConversion != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(goldConversion, writer);
            Write(goldConversion, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        // RuleVersion is written as a field-8 varint only when it is nonzero. A version of 0
        // therefore produces no bytes and looks the same on the wire as a missing version.
        int ruleVersion = settings.RuleVersion;
        if (ruleVersion != 0)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(ruleVersion, writer);
        }
    }
}

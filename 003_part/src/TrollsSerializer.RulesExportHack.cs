public sealed partial class TrollsSerializer : global::ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Reads one RulesExportHack message from the reader and merges it into the given instance, or
    /// into a new one when value is null, then returns it. Fields 1 to 17 and 19 to 22 each fill a
    /// keyed rule dictionary, field 18 fills one nested GameRules object, and any other field
    /// number is skipped. Nested entries are decoded by the other Read overloads of
    /// TrollsSerializer, each called inside its own sub-item. The result is never null, even when
    /// the input holds no fields at all.
    /// </summary>
    static global::TrollsModel.Rules.RulesExportHack Read(global::TrollsModel.Rules.RulesExportHack value, global::ProtoBuf.ProtoReader source)
    {
        // Holds the number of the field header just read. The switch below decides which member
        // the field fills.
        int fieldNumber;
        // ReadFieldHeader yields a positive field number for each field and zero once the current
        // message or sub-item has no more data, which ends the loop. Fields may arrive in any
        // order, and the same field number may come back later in the stream.
        while((fieldNumber = source.ReadFieldHeader()) > 0) {
            // The instance is created only when the first field arrives. When the caller passed an
            // existing object, all reads merge into that object instead.
            if(value == null) {
                // GetUninitializedObject builds the instance without running any constructor. So
                // every member starts at its default value, and each dictionary property begins as
                // null. The null checks in the cases below rely on that.
                value = (global::TrollsModel.Rules.RulesExportHack)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.RulesExportHack));
                // Registers the new object with the reader before any nested data is read. This
                // keeps the reader's object tracking in step with the position in the stream, so
                // it must happen here and not after the fields are filled.
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            // Each case number is the wire field number of one property. Changing a number here
            // breaks compatibility with data that was already written.
            switch (fieldNumber) {
                // Field 1 is a repeated field whose entries are Achievements key/value pairs. The
                // dictionary pattern set out in this case is repeated by every other dictionary
                // case.
                case 1: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule> values;
                    // origVal keeps the reference the property held before this field was read.
                    // The code later compares against it to decide whether the property needs to
                    // be assigned.
                    var origVal = values = value.Achievements;
                    // When the property is still null, a fresh dictionary is made, and it is
                    // stored onto the object only after all the entries have been read.
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.AchievementRule>();
                    var storeVal = values;
                    // Remembers which field number started this run of entries. TryReadFieldHeader
                    // then uses it to consume only the headers that repeat this same field.
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    // A do-while is used because the outer loop has already consumed the header
                    // for the first entry. At least one entry must therefore be read before the
                    // next header is checked.
                    do {
                        // Each entry is its own sub-message. StartSubItem limits the reader to
                        // that entry's bounds, and the token it returns must go to the matching
                        // EndSubItem.
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        // The KeyValuePair overload reads one string key and one AchievementRule
                        // value from inside the sub-item. The default pair passed in carries only
                        // the type, which selects the overload.
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule>), source);
                        // Closes the entry and restores the outer reader's limits. It has to run
                        // before the next header is read, or that header would be sought inside
                        // the finished entry.
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.AchievementRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    // If the dictionary is the one the property already held, origVal becomes null
                    // and nothing is assigned. If it was newly created, the new dictionary is kept
                    // for assignment. For example, with three consecutive field-1 entries on a
                    // fresh object, one dictionary is made, filled with three pairs, and set once.
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    // This assignment happens only for a newly created dictionary. When field 1
                    // appears again later in the stream, the property is no longer null, so the
                    // later entries are appended to the same dictionary rather than replacing it.
                    if(origVal != null) value.Achievements = origVal;
                    break;
                }
                // Field 2 carries the Buffs entries. They are read and attached with the same
                // steps as field 1, with BuffRule as the value type.
                case 2: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuffRule> values;
                    var origVal = values = value.Buffs;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuffRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    // Each pass reads one key/BuffRule pair. The loop stops as soon as the next
                    // header belongs to a different field or the message ends.
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuffRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuffRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    // Field 2 assigns Buffs only when the dictionary was created during this read.
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Buffs = origVal;
                    break;
                }
                // Field 3 fills Campaigns with string-keyed CampaignRule entries.
                case 3: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule> values;
                    var origVal = values = value.Campaigns;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.CampaignRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    // Reading continues while consecutive headers still carry field 3. Entries
                    // split across non-adjacent runs re-enter this case and merge into the same
                    // dictionary.
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.CampaignRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Campaigns = origVal;
                    break;
                }
                // Field 4 fills Buildings with string-keyed BuildingRule entries.
                case 4: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule> values;
                    var origVal = values = value.Buildings;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.BuildingRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.BuildingRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    // Field 4 follows the same reference test as the other dictionary cases: an
                    // existing Buildings dictionary is filled in place and never reassigned.
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Buildings = origVal;
                    break;
                }
                // Field 5 fills Lanes with string-keyed LaneRule entries.
                case 5: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LaneRule> values;
                    var origVal = values = value.Lanes;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LaneRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LaneRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LaneRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    // Field 5 assigns only a Lanes dictionary created during this read.
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Lanes = origVal;
                    break;
                }
                // Field 6 differs from its neighbours in its container type. Levels is a
                // LevelRuleDictionary rather than a RuleDictionary of LevelRule, while entries are
                // still read as string/LevelRule pairs.
                case 6: {
                    global::TrollsModel.Rules.LevelRuleDictionary values;
                    var origVal = values = value.Levels;
                    // The fresh container created here must be the LevelRuleDictionary type,
                    // because that is the type the Levels property is declared with.
                    if(values == null) values = new global::TrollsModel.Rules.LevelRuleDictionary();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Levels = origVal;
                    break;
                }
                // Field 7 fills LevelTemplates with string-keyed LevelTemplateRule entries.
                case 7: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule> values;
                    var origVal = values = value.LevelTemplates;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelTemplateRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelTemplateRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.LevelTemplates = origVal;
                    break;
                }
                // Field 8 fills Objectives with string-keyed ObjectiveRule entries.
                case 8: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ObjectiveRule> values;
                    var origVal = values = value.Objectives;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ObjectiveRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ObjectiveRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ObjectiveRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Objectives = origVal;
                    break;
                }
                // Field 9 fills PowerCurves with string-keyed PowerCurveRule entries.
                case 9: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.PowerCurveRule> values;
                    var origVal = values = value.PowerCurves;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.PowerCurveRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.PowerCurveRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.PowerCurveRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.PowerCurves = origVal;
                    break;
                }
                // Field 10 fills Resources with string-keyed ResourceRule entries.
                case 10: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule> values;
                    var origVal = values = value.Resources;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ResourceRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ResourceRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Resources = origVal;
                    break;
                }
                // Field 11 fills Spells with string-keyed SpellRule entries.
                case 11: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.SpellRule> values;
                    var origVal = values = value.Spells;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.SpellRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.SpellRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.SpellRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Spells = origVal;
                    break;
                }
                // Field 12 fills TileMaps with string-keyed TileMapRule entries.
                case 12: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TileMapRule> values;
                    var origVal = values = value.TileMaps;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TileMapRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TileMapRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TileMapRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.TileMaps = origVal;
                    break;
                }
                // Field 13 fills Units with string-keyed UnitRule entries.
                case 13: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UnitRule> values;
                    var origVal = values = value.Units;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UnitRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UnitRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UnitRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Units = origVal;
                    break;
                }
                // Field 14 fills Upgrades with string-keyed UpgradeRule entries.
                case 14: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule> values;
                    var origVal = values = value.Upgrades;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.UpgradeRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.UpgradeRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Upgrades = origVal;
                    break;
                }
                // Field 15 fills Armies with string-keyed ArmyRule entries.
                case 15: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ArmyRule> values;
                    var origVal = values = value.Armies;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.ArmyRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ArmyRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.ArmyRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Armies = origVal;
                    break;
                }
                // Field 16 fills VillageEntities. Its value type, VillageEntityRule, is declared
                // directly in the TrollsModel namespace rather than in TrollsModel.Rules.
                case 16: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.VillageEntityRule> values;
                    var origVal = values = value.VillageEntities;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.VillageEntityRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.VillageEntityRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.VillageEntityRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.VillageEntities = origVal;
                    break;
                }
                // Field 17 fills Tutorials with TutorialRule values from the
                // TrollsModel.TutorialRules namespace.
                case 17: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.TutorialRules.TutorialRule> values;
                    var origVal = values = value.Tutorials;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.TutorialRules.TutorialRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.TutorialRules.TutorialRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.TutorialRules.TutorialRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Tutorials = origVal;
                    break;
                }
                // Field 18 is the only single-object field. It holds one GameRules message rather
                // than repeated key/value entries, so there is no inner loop here.
                case 18: {
                    // The current GameRules object is handed to the nested Read, so a second
                    // occurrence of field 18 merges into the existing object instead of starting
                    // over.
                    var origVal = value.GameRules;
                    var readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                    // The nested Read returns either the object it was given, now updated, or a
                    // new one when that object was null.
                    var readVal = global::TrollsSerializer.Read(origVal, source);
                    global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                    var newVal = readVal;
                    // The property is written only when the nested read produced an object, so an
                    // existing GameRules is never overwritten with null.
                    if(newVal != null) value.GameRules = newVal;
                    break;
                }
                // Field 19 fills Offers with OfferRule values from the TrollsModel.ShopRules
                // namespace.
                case 19: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.ShopRules.OfferRule> values;
                    var origVal = values = value.Offers;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.ShopRules.OfferRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.ShopRules.OfferRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.ShopRules.OfferRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.Offers = origVal;
                    break;
                }
                // Field 20 fills TimedEvents with string-keyed TimedEventRule entries.
                case 20: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> values;
                    var origVal = values = value.TimedEvents;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.TimedEvents = origVal;
                    break;
                }
                // Field 21 fills RewardRules. Its entries are read as string/TimedEventRule pairs,
                // the same value type that field 20 uses.
                case 21: {
                    global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule> values;
                    var origVal = values = value.RewardRules;
                    if(values == null) values = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.TimedEventRule>();
                    var storeVal = values;
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.TimedEventRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.RewardRules = origVal;
                    break;
                }
                case 22: {
                    // Field 22 fills LevelBackgrounds. The steps are the same as in the other
                    // dictionary cases, except that the working reference starts as a copy of the
                    // current property, without a separate values variable.
                    var origVal = value.LevelBackgrounds;
                    var storeVal = origVal;
                    // A LevelBackgroundRule dictionary is created here only when LevelBackgrounds
                    // was still null on entry.
                    if(storeVal == null) storeVal = new global::TrollsModel.Rules.RuleDictionary<global::TrollsModel.Rules.LevelBackgroundRule>();
                    int field = source.FieldNumber;
                    global::ProtoBuf.SubItemToken readPool;
                    do {
                        readPool = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var readVal = global::TrollsSerializer.Read(default(global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelBackgroundRule>), source);
                        global::ProtoBuf.ProtoReader.EndSubItem(readPool, source);
                        ((global::System.Collections.Generic.ICollection<global::System.Collections.Generic.KeyValuePair<string, global::TrollsModel.Rules.LevelBackgroundRule>>)storeVal).Add(readVal);
                    } while(source.TryReadFieldHeader(field));
                    // Field 22 uses the same identity test as the other cases: only a freshly
                    // created dictionary is assigned back to the property.
                    origVal = (object)origVal == (object)storeVal ? null : storeVal;
                    if(origVal != null) value.LevelBackgrounds = origVal;
                    break;
                }
                // Unknown field numbers fall through to here. This lets data written with extra
                // fields still load, since only those fields are dropped.
                default: {
                    // SkipField advances past the unknown field's whole payload using its wire
                    // type, so the next ReadFieldHeader starts at a valid header.
                    source.SkipField();
                    break;
                }
            }
        }

        // Reached when the message held no fields and no instance was passed in. An empty object
        // is created and registered just as on the first-field path, so callers never receive
        // null.
        if(value == null) {
            value = (global::TrollsModel.Rules.RulesExportHack)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::TrollsModel.Rules.RulesExportHack));
            global::ProtoBuf.ProtoReader.NoteObject(value, source);
        }
        // The returned reference is the passed-in instance when one was given, or else the object
        // created during this call.
        return value;
    }
}

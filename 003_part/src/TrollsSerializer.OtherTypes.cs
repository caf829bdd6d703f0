/*
 * Serializes the game's model, rule and data types to and from protobuf by hand, with one static
 * Write and one Read overload per type, chosen by C# overload resolution on the argument type. A
 * Write first rejects any subclass. It then emits each set member as a field header plus a value,
 * and hands nested objects to WriteSubItem, which frames them with a length prefix and calls back
 * into the matching Write. A Read loops on field headers until the current message ends and
 * dispatches each tag in a switch. Repeated fields go through ReadList and ReadMap, which keep
 * taking headers while the field number stays the same, and enums go through WriteEnum/ReadEnum or
 * plain int casts. No state is shared beyond the ProtoWriter or ProtoReader passed along each
 * call, and a value reader must only be called once its field header has been consumed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using TrollsModel;
using TrollsModel.Ads;
using TrollsModel.Push;
using TrollsModel.Rules;
using TrollsModel.ShopRules;
using TrollsModel.TutorialRules;

/// <summary>
/// The Write/Read pairs of the remaining known types, in the wire format of the other parts:
/// defaults are not written, lists are unpacked (one header per item), enums are checked against
/// their wire values, dictionaries are repeated {1: key, 2: value} entries, unknown fields are
/// skipped, and readers merge into the object (and the lists and dictionaries) they are given.
/// </summary>
public sealed partial class TrollsSerializer : TypeModel
{
	/// <summary>Writes value as a length-prefixed sub-message under the field.</summary>
	private static void WriteSubItem<T>(int field, T value, ProtoWriter writer, Action<T, ProtoWriter> write)
	{
		// The header carries the length-delimited wire type, because a nested object is framed by
		// its byte length and has no wire type of its own.
		ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
		// StartSubItem opens the frame whose length is filled in later and returns the token that
		// ties this frame to its EndSubItem; frames can nest, so each call needs its own token.
		SubItemToken token = ProtoWriter.StartSubItem(value, writer);
		// The callback writes only the members of value, with their own field numbers counted from
		// 1 inside the frame, so they cannot clash with the outer message's numbers.
		write(value, writer);
		// Closing with the same token completes the length prefix; leaving it out would leave the
		// frame open and misplace every field written afterwards.
		ProtoWriter.EndSubItem(token, writer);
	}

	/// <summary>Reads a length-prefixed sub-message into value, or into a new one when it is null.</summary>
	private static T ReadSubItem<T>(T value, ProtoReader reader, Func<T, ProtoReader, T> read)
	{
		// StartSubItem reads the length prefix and limits the reader to that many bytes, so the
		// callee's header loop gets 0 at the end of the frame instead of running on into the
		// parent's fields.
		SubItemToken token = ProtoReader.StartSubItem(reader);
		// The callee receives the existing value, merges into it or makes a new object when it is
		// null, and the result is stored back so a freshly made object is not lost.
		value = read(value, reader);
		// EndSubItem lifts the limit again, and the outer loop resumes with the next field of the
		// parent message.
		ProtoReader.EndSubItem(token, reader);
		// For a struct T such as KeyValuePair, the returned copy is the only carrier of what was
		// read, because the callee cannot change the caller's copy.
		return value;
	}

	/// <summary>Writes an enum whose wire values are its numbers 0 to count - 1; any other value throws.</summary>
	private static void WriteEnum<T>(T value, int count, ProtoWriter writer) where T : struct, Enum
	{
		// Convert.ToInt32 works on the boxed enum whatever its underlying integral type, so the
		// range test always compares plain ints.
		int wire = Convert.ToInt32(value);
		// With count 4, values 0 to 3 are written as varints of that number, while 4 or -1 throw
		// instead, after the caller has already written the field header.
		if (wire < 0 || wire >= count) ProtoWriter.ThrowEnumException(writer, value);
		else ProtoWriter.WriteInt32(wire, writer);
	}

	/// <summary>Reads an enum whose wire values are its numbers 0 to count - 1; any other wire value throws.</summary>
	private static T ReadEnum<T>(int count, ProtoReader reader) where T : struct, Enum
	{
		// The varint read here follows the header that the caller's loop already consumed.
		int wire = reader.ReadInt32();
		// With count 30, wire values 0 to 29 pass and 30 throws, so no number outside the range is
		// ever cast into the enum.
		if (wire < 0 || wire >= count) reader.ThrowEnumException(typeof(T), wire);
		// The cast only runs for numbers inside the range, because ThrowEnumException raises;
		// Enum.ToObject builds the enum from the int whatever its underlying type.
		return (T)Enum.ToObject(typeof(T), wire);
	}

	/// <summary>Appends the run of items of the current field to values, made when null.</summary>
	private static List<T> ReadList<T>(List<T> values, ProtoReader reader, Func<ProtoReader, T> read)
	{
		// A null list is created here, so a field seen for the first time gets a list, while a
		// field seen again appends to the list the object already holds.
		if (values == null) values = new List<T>();
		// The number of the header just read is kept so the loop can tell where the run of this
		// field ends.
		int field = reader.FieldNumber;
		// The caller has already read the first item's header, so the body runs before any check.
		// TryReadFieldHeader then takes the next header only when it carries the same number and
		// leaves any other header for the caller's loop. For headers 2, 2, 3, two items are added
		// and field 3 goes back to the caller; a later 2 starts a new call that appends to the
		// same list.
		do values.Add(read(reader)); while (reader.TryReadFieldHeader(field));
		// The list is returned whether it was passed in or made here, so every caller can store
		// the result back into its member.
		return values;
	}

	/// <summary>Adds the run of entries of the current field to values; a repeated key keeps the last value.</summary>
	private static Dictionary<TKey, TValue> ReadMap<TKey, TValue>(Dictionary<TKey, TValue> values, ProtoReader reader, Func<KeyValuePair<TKey, TValue>, ProtoReader, KeyValuePair<TKey, TValue>> read)
	{
		// The field number of the first entry is kept so that later entries with the same number
		// are read in this same call.
		int field = reader.FieldNumber;
		do {
			// Each entry is its own frame and starts from default(KeyValuePair), so a missing key
			// or value field leaves the default: 0 for numbers and enums, null for strings, lists
			// and objects.
			KeyValuePair<TKey, TValue> entry = ReadSubItem(default(KeyValuePair<TKey, TValue>), reader, read);
			// The indexer overwrites, so entries {a, 1} then {a, 5} leave a = 5. values must not
			// be null, which is why every caller passes either the dictionary it holds or a new
			// one. A string-keyed entry without field 1 has a null key, which Dictionary rejects
			// with ArgumentNullException.
			values[entry.Key] = entry.Value;
		} while (reader.TryReadFieldHeader(field));
		// The same dictionary is returned, filled in place, so a map already held by the object
		// keeps its earlier entries.
		return values;
	}

	/// <summary>
	/// Reads a weight map keyed by ad network from field 1 and two network priority lists from
	/// fields 2 and 3, where each item passes through the network table reader, so an unknown
	/// number throws.
	/// </summary>
	private static ConfigurationData Read(ConfigurationData obj, ProtoReader reader) {
		// A null target is allocated without running a constructor or field initializers, so every
		// member starts zeroed, and NoteObject records it with the reader before any field is read
		// into it.
		if (obj == null) ProtoReader.NoteObject(obj = (ConfigurationData)BclHelpers.GetUninitializedObject(typeof(ConfigurationData)), reader);
		int tag;
		// ReadFieldHeader returns 0 at the end of the message or frame, which ends the loop; each
		// case ends in continue, so the switch never falls through.
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			// The map already held is reused, so entries read here join it, and a network that
			// appears twice keeps its later weight.
			case 1: obj.OfferWallWeights = ReadMap(obj.OfferWallWeights ?? new Dictionary<AdNetwork, int>(), reader, Read); continue;
			// The lambda hands a default value to the network reader, which ignores it and decides
			// only from the wire number.
			case 2: obj.VideoAdPriorities = ReadList(obj.VideoAdPriorities, reader, r => Read(default(AdNetwork), r)); continue;
			case 3: obj.InterstitialAdPriorities = ReadList(obj.InterstitialAdPriorities, reader, r => Read(default(AdNetwork), r)); continue;
			// A field with an unknown number is skipped whatever its wire type, so messages
			// carrying extra fields still read.
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the request type as an enum varint on field 1 and three optional strings on fields 2
	/// to 4.
	/// </summary>
	private static void Write(AppRequestData obj, ProtoWriter writer) {
		// Only an exact AppRequestData is accepted; an instance of a subclass throws before any
		// byte is written, since this writer knows only the members of AppRequestData.
		if (obj.GetType() != typeof(AppRequestData)) TypeModel.ThrowUnexpectedSubtype(typeof(AppRequestData), obj.GetType());
		// The type enum allows 0 and 1, and 0 is its default and left out, so 1 is the only value
		// that ever reaches the wire; any other value throws in the enum writer.
		if (obj.Type != default(AppRequestData.AppRequestType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Type, writer); }
		// A null string writes nothing, while an empty string still writes a header and a zero
		// length, so null and empty stay distinct after a round trip into a fresh object.
		if (obj.PlayerId != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.PlayerId, writer); }
		if (obj.FacebookId != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.FacebookId, writer); }
		if (obj.FacebookName != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.FacebookName, writer); }
	}
	/// <summary>
	/// Merges fields 1 to 4 into obj; a field absent from the message keeps what obj already held,
	/// which for a new object is the zeroed state of the uninitialized allocation.
	/// </summary>
	private static AppRequestData Read(AppRequestData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AppRequestData)BclHelpers.GetUninitializedObject(typeof(AppRequestData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			// The enum reader ignores the value passed in and returns the wire value, throwing on
			// any number other than 0 or 1.
			case 1: obj.Type = Read(obj.Type, reader); continue;
			// If the same string field appears twice, the later one overwrites the earlier.
			case 2: obj.PlayerId = reader.ReadString(); continue;
			case 3: obj.FacebookId = reader.ReadString(); continue;
			case 4: obj.FacebookName = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes Name on field 1 and three string lists on fields 2, 3 and 4, with one header per
	/// element. A null list and an empty list both write nothing, so both read back as null on a
	/// fresh object.
	/// </summary>
	private static void Write(ArmyData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ArmyData)) TypeModel.ThrowUnexpectedSubtype(typeof(ArmyData), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		// Elements go out in list order, which ReadList restores by appending in the order read.
		if (obj.Units != null) foreach (string item in obj.Units) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.Spells != null) foreach (string item in obj.Spells) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.Ultimates != null) foreach (string item in obj.Ultimates) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges into obj: Units, Spells and Ultimates append to the lists already held, so reading
	/// two messages into one object joins their lists. Units [a] plus a message with Units [b, c]
	/// gives [a, b, c].
	/// </summary>
	private static ArmyData Read(ArmyData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ArmyData)BclHelpers.GetUninitializedObject(typeof(ArmyData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			// Name is replaced outright; only the last field 1 seen counts.
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Units = ReadList(obj.Units, reader, r => r.ReadString()); continue;
			case 3: obj.Spells = ReadList(obj.Spells, reader, r => r.ReadString()); continue;
			case 4: obj.Ultimates = ReadList(obj.Ultimates, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes eleven flags on fields 1 to 11, two level overrides on fields 12 and 13 and three
	/// strings on fields 14 to 16, each only when it differs from false, 0 or null.
	/// </summary>
	private static void Write(DebugSettingsData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(DebugSettingsData)) TypeModel.ThrowUnexpectedSubtype(typeof(DebugSettingsData), obj.GetType());
		// A false flag produces no bytes, so a reader merging into an object whose flag is already
		// true keeps it true, because nothing in the message says false.
		if (obj.SkipTutorials) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.SkipTutorials, writer); }
		if (obj.DebugButtons) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.DebugButtons, writer); }
		if (obj.StatusBars) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.StatusBars, writer); }
		if (obj.ReservedTiles) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.ReservedTiles, writer); }
		if (obj.Collision) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Collision, writer); }
		if (obj.VillageBuildingInfo) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.VillageBuildingInfo, writer); }
		if (obj.AbilityBars) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.AbilityBars, writer); }
		if (obj.Targeting) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Targeting, writer); }
		if (obj.GodMode) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.GodMode, writer); }
		if (obj.InfiniteMojo) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.InfiniteMojo, writer); }
		if (obj.FastRecharge) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.FastRecharge, writer); }
		// A zero override is left out like the other defaults; a negative override is written as a
		// ten-byte varint, the protobuf form of a negative int32.
		if (obj.OverrideVikingLevel != default(int)) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.OverrideVikingLevel, writer); }
		if (obj.OverrideTrollLevel != default(int)) { ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.OverrideTrollLevel, writer); }
		// The three strings are length-delimited and written only when not null.
		if (obj.ServerAddress != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); ProtoWriter.WriteString(obj.ServerAddress, writer); }
		if (obj.GameCenterId != null) { ProtoWriter.WriteFieldHeader(15, WireType.String, writer); ProtoWriter.WriteString(obj.GameCenterId, writer); }
		if (obj.PlayGamesId != null) { ProtoWriter.WriteFieldHeader(16, WireType.String, writer); ProtoWriter.WriteString(obj.PlayGamesId, writer); }
	}
	/// <summary>
	/// Reads the sixteen fields back by number and skips any other. Fields are independent, so
	/// their order on the wire does not matter, and a field sent twice keeps the later value.
	/// </summary>
	private static DebugSettingsData Read(DebugSettingsData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (DebugSettingsData)BclHelpers.GetUninitializedObject(typeof(DebugSettingsData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			// A flag field is only ever on the wire when it was true, so a flag reads back true
			// exactly when the sender had it set.
			case 1: obj.SkipTutorials = reader.ReadBoolean(); continue;
			case 2: obj.DebugButtons = reader.ReadBoolean(); continue;
			case 3: obj.StatusBars = reader.ReadBoolean(); continue;
			case 4: obj.ReservedTiles = reader.ReadBoolean(); continue;
			case 5: obj.Collision = reader.ReadBoolean(); continue;
			case 6: obj.VillageBuildingInfo = reader.ReadBoolean(); continue;
			case 7: obj.AbilityBars = reader.ReadBoolean(); continue;
			case 8: obj.Targeting = reader.ReadBoolean(); continue;
			case 9: obj.GodMode = reader.ReadBoolean(); continue;
			case 10: obj.InfiniteMojo = reader.ReadBoolean(); continue;
			case 11: obj.FastRecharge = reader.ReadBoolean(); continue;
			// ReadInt32 restores the int as written, including the ten-byte negative form.
			case 12: obj.OverrideVikingLevel = reader.ReadInt32(); continue;
			case 13: obj.OverrideTrollLevel = reader.ReadInt32(); continue;
			case 14: obj.ServerAddress = reader.ReadString(); continue;
			case 15: obj.GameCenterId = reader.ReadString(); continue;
			case 16: obj.PlayGamesId = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the progress record on fields 1 to 15: two string lists, ArmyData frames, a tutorial
	/// frame, four count maps as repeated entry frames, location varints, experience, two names,
	/// two times and an invite count.
	/// </summary>
	private static void Write(GameProgressData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(GameProgressData)) TypeModel.ThrowUnexpectedSubtype(typeof(GameProgressData), obj.GetType());
		// Each completed level name gets its own header under field 1, in list order.
		if (obj.LevelsCompleted != null) foreach (string item in obj.LevelsCompleted) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.LevelsUnlocked != null) foreach (string item in obj.LevelsUnlocked) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		// Each army becomes its own frame under field 3, and the Write method group resolves to
		// the ArmyData overload from the element type.
		if (obj.Armies != null) foreach (ArmyData item in obj.Armies) WriteSubItem(3, item, writer, Write);
		// Tutorial is one frame on field 4, and the TutorialData writer runs inside it.
		if (obj.Tutorial != null) WriteSubItem(4, obj.Tutorial, writer, Write);
		// Each dictionary entry becomes a frame on field 5 with the name on 1 and the count on 2;
		// entries come out in the dictionary's enumeration order, which is not sorted.
		if (obj.VikingKillCounts != null) foreach (KeyValuePair<string, int> item in obj.VikingKillCounts) WriteSubItem(5, item, writer, Write);
		if (obj.UnitPlaceCounts != null) foreach (KeyValuePair<string, int> item in obj.UnitPlaceCounts) WriteSubItem(6, item, writer, Write);
		if (obj.SpellCastCounts != null) foreach (KeyValuePair<string, int> item in obj.SpellCastCounts) WriteSubItem(7, item, writer, Write);
		// Keys here are LevelType values, so a key outside 0 to 3 throws in the key writer while
		// the entry frame is open.
		if (obj.LevelTypeWinCounts != null) foreach (KeyValuePair<LevelType, int> item in obj.LevelTypeWinCounts) WriteSubItem(8, item, writer, Write);
		// Locations go one varint per item under field 9; unlike single members, an item equal to
		// 0 is still written, since list items are not compared with the default.
		if (obj.ViewedLocations != null) foreach (LocationType item in obj.ViewedLocations) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); Write(item, writer); }
		// Experience of 0 is left out and reads back as 0 on a fresh object.
		if (obj.Experience != default(int)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Experience, writer); }
		if (obj.LastPlayedStageName != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, writer); ProtoWriter.WriteString(obj.LastPlayedStageName, writer); }
		if (obj.LastPlayedCampaignName != null) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); ProtoWriter.WriteString(obj.LastPlayedCampaignName, writer); }
		// A time equal to default(DateTime) is left out; any other is written as a
		// length-delimited frame that also holds its Kind.
		if (obj.UtcCreatedTime != default(DateTime)) { ProtoWriter.WriteFieldHeader(13, WireType.String, writer); BclHelpers.WriteDateTimeWithKind(obj.UtcCreatedTime, writer); }
		if (obj.UtcLastPremiumPurchaseTime != default(DateTime)) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); BclHelpers.WriteDateTimeWithKind(obj.UtcLastPremiumPurchaseTime, writer); }
		// The invite count is written only when nonzero, like the other ints.
		if (obj.InviteRewardsAcceptedCount != default(int)) { ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.InviteRewardsAcceptedCount, writer); }
	}
	/// <summary>
	/// Merges the record: lists and maps grow with each run, the tutorial frame merges into the
	/// TutorialData already held, and the two times and the scalars are replaced.
	/// </summary>
	private static GameProgressData Read(GameProgressData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (GameProgressData)BclHelpers.GetUninitializedObject(typeof(GameProgressData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.LevelsCompleted = ReadList(obj.LevelsCompleted, reader, r => r.ReadString()); continue;
			case 2: obj.LevelsUnlocked = ReadList(obj.LevelsUnlocked, reader, r => r.ReadString()); continue;
			// Each army item starts from null, so every element read becomes a new ArmyData rather
			// than merging into an element already in the list.
			case 3: obj.Armies = ReadList(obj.Armies, reader, r => ReadSubItem((ArmyData)null, r, Read)); continue;
			// Unlike list items, the held Tutorial is passed in, so a second field 4 merges into
			// the same object instead of replacing it.
			case 4: obj.Tutorial = ReadSubItem(obj.Tutorial, reader, Read); continue;
			// The map is made on first use and filled in place; a name counted twice keeps the
			// later count, not the sum.
			case 5: obj.VikingKillCounts = ReadMap(obj.VikingKillCounts ?? new Dictionary<string, int>(), reader, Read); continue;
			case 6: obj.UnitPlaceCounts = ReadMap(obj.UnitPlaceCounts ?? new Dictionary<string, int>(), reader, Read); continue;
			case 7: obj.SpellCastCounts = ReadMap(obj.SpellCastCounts ?? new Dictionary<string, int>(), reader, Read); continue;
			// Win counts are keyed by LevelType, so an entry key of 4 or more throws.
			case 8: obj.LevelTypeWinCounts = ReadMap(obj.LevelTypeWinCounts ?? new Dictionary<LevelType, int>(), reader, Read); continue;
			// Each location passes through the LocationType reader, so a wire value of 30 or more
			// throws and stops the whole read.
			case 9: obj.ViewedLocations = ReadList(obj.ViewedLocations, reader, r => Read(default(LocationType), r)); continue;
			case 10: obj.Experience = reader.ReadInt32(); continue;
			case 11: obj.LastPlayedStageName = reader.ReadString(); continue;
			case 12: obj.LastPlayedCampaignName = reader.ReadString(); continue;
			// ReadDateTime reads the frame written with its Kind; an absent field leaves the time
			// at its old value.
			case 13: obj.UtcCreatedTime = BclHelpers.ReadDateTime(reader); continue;
			case 14: obj.UtcLastPremiumPurchaseTime = BclHelpers.ReadDateTime(reader); continue;
			case 15: obj.InviteRewardsAcceptedCount = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes no fields, so the body stays empty and the frame or root message is zero bytes long.
	/// </summary>
	private static void Write(GooglePlayVerificationRequest obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(GooglePlayVerificationRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(GooglePlayVerificationRequest), obj.GetType());
	}
	/// <summary>
	/// Makes the object when needed and skips every field, so anything in the message is consumed
	/// and dropped.
	/// </summary>
	private static GooglePlayVerificationRequest Read(GooglePlayVerificationRequest obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (GooglePlayVerificationRequest)BclHelpers.GetUninitializedObject(typeof(GooglePlayVerificationRequest)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Only the exact-type check runs; the encoded body is always empty.
	/// </summary>
	private static void Write(HighscoreData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(HighscoreData)) TypeModel.ThrowUnexpectedSubtype(typeof(HighscoreData), obj.GetType());
	}
	/// <summary>
	/// All incoming fields are skipped, and the target or a new zeroed object is returned.
	/// </summary>
	private static HighscoreData Read(HighscoreData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (HighscoreData)BclHelpers.GetUninitializedObject(typeof(HighscoreData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// As with the other member-less writers, only the type check runs and nothing is written.
	/// </summary>
	private static void Write(HordeData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(HordeData)) TypeModel.ThrowUnexpectedSubtype(typeof(HordeData), obj.GetType());
	}
	/// <summary>
	/// Skips every field; a null target still becomes a new zeroed HordeData.
	/// </summary>
	private static HordeData Read(HordeData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (HordeData)BclHelpers.GetUninitializedObject(typeof(HordeData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a version int on field 1 and three strings on fields 2 to 4; a version of 0 and null
	/// strings are left out.
	/// </summary>
	private static void Write(IOSVerificationRequest obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(IOSVerificationRequest)) TypeModel.ThrowUnexpectedSubtype(typeof(IOSVerificationRequest), obj.GetType());
		if (obj.Version != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Version, writer); }
		if (obj.PlayerId != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.PlayerId, writer); }
		// The receipt goes out as a length-delimited UTF-8 string whatever its content.
		if (obj.RawReceipt != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.RawReceipt, writer); }
		if (obj.ProductId != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.ProductId, writer); }
	}
	/// <summary>
	/// Merges version and the three strings; a later occurrence of any field wins, and numbers
	/// above 4 are skipped so such messages still read.
	/// </summary>
	private static IOSVerificationRequest Read(IOSVerificationRequest obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (IOSVerificationRequest)BclHelpers.GetUninitializedObject(typeof(IOSVerificationRequest)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Version = reader.ReadInt32(); continue;
			case 2: obj.PlayerId = reader.ReadString(); continue;
			case 3: obj.RawReceipt = reader.ReadString(); continue;
			case 4: obj.ProductId = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the language string, three volumes as four-byte fixed32 floats on fields 2 to 4, and
	/// four flags on fields 5 to 8.
	/// </summary>
	private static void Write(LocalSettingsData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(LocalSettingsData)) TypeModel.ThrowUnexpectedSubtype(typeof(LocalSettingsData), obj.GetType());
		if (obj.Language != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Language, writer); }
		// A volume of exactly 0 is not written, so merging into an object at 0.8 leaves 0.8. -0.0
		// compares equal to 0 and is also dropped, while NaN is not equal to 0 and is written.
		if (obj.MusicVolume != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MusicVolume, writer); }
		if (obj.SfxVolume != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.SfxVolume, writer); }
		if (obj.UIVolume != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.UIVolume, writer); }
		// The four flags follow the volumes and appear only when true.
		if (obj.Vibration) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Vibration, writer); }
		if (obj.DamageNumbers) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.DamageNumbers, writer); }
		if (obj.Healthbars) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Healthbars, writer); }
		if (obj.MojoNumbers) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.MojoNumbers, writer); }
	}
	/// <summary>
	/// Reads the settings by number; volumes come back bit for bit, and flags read back true only
	/// when the sender had them true, since false ones are never on the wire.
	/// </summary>
	private static LocalSettingsData Read(LocalSettingsData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (LocalSettingsData)BclHelpers.GetUninitializedObject(typeof(LocalSettingsData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Language = reader.ReadString(); continue;
			case 2: obj.MusicVolume = reader.ReadSingle(); continue;
			case 3: obj.SfxVolume = reader.ReadSingle(); continue;
			case 4: obj.UIVolume = reader.ReadSingle(); continue;
			case 5: obj.Vibration = reader.ReadBoolean(); continue;
			case 6: obj.DamageNumbers = reader.ReadBoolean(); continue;
			case 7: obj.Healthbars = reader.ReadBoolean(); continue;
			case 8: obj.MojoNumbers = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the player id map as repeated frames on field 1, each with a deployment key varint
	/// and, when not null, an id string.
	/// </summary>
	private static void Write(LoginSettingsData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(LoginSettingsData)) TypeModel.ThrowUnexpectedSubtype(typeof(LoginSettingsData), obj.GetType());
		// The deployment key is written through its checked enum writer, so a key of 3 or more
		// throws in the middle of the entry.
		if (obj.PlayerIds != null) foreach (KeyValuePair<DeploymentType, string> item in obj.PlayerIds) WriteSubItem(1, item, writer, Write);
	}
	/// <summary>
	/// Fills PlayerIds in place; an entry without an id field stores null for its key, and one
	/// without a key field stores its id under deployment 0.
	/// </summary>
	private static LoginSettingsData Read(LoginSettingsData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (LoginSettingsData)BclHelpers.GetUninitializedObject(typeof(LoginSettingsData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.PlayerIds = ReadMap(obj.PlayerIds ?? new Dictionary<DeploymentType, string>(), reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes only the gold amount on field 1, and only when it is not 0, so a response with 0 gold
	/// is an empty message.
	/// </summary>
	private static void Write(PromoCodeResponse obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(PromoCodeResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(PromoCodeResponse), obj.GetType());
		if (obj.Gold != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Gold, writer); }
	}
	/// <summary>
	/// Reads field 1 into Gold; an empty message leaves Gold as it was, which is 0 for a new
	/// object.
	/// </summary>
	private static PromoCodeResponse Read(PromoCodeResponse obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (PromoCodeResponse)BclHelpers.GetUninitializedObject(typeof(PromoCodeResponse)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Gold = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes two enums on fields 1 and 2 and the upgrade name on field 3. Source allows 0 and 1,
	/// and Type 0 to 3, and because 0 is skipped, Source appears only when it is 1.
	/// </summary>
	private static void Write(PushData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(PushData)) TypeModel.ThrowUnexpectedSubtype(typeof(PushData), obj.GetType());
		if (obj.Source != default(PushSource)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Source, writer); }
		if (obj.Type != default(PushType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.UpgradeName != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradeName, writer); }
	}
	/// <summary>
	/// Reads Source and Type through their checked readers, so Source 2 or Type 4 on the wire
	/// throws; UpgradeName takes the last string seen.
	/// </summary>
	private static PushData Read(PushData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (PushData)BclHelpers.GetUninitializedObject(typeof(PushData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Source = Read(obj.Source, reader); continue;
			case 2: obj.Type = Read(obj.Type, reader); continue;
			case 3: obj.UpgradeName = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a condition type (0 to 4), a once flag, a fixed32 value and a buff name; a type-0
	/// rule with Value 0, Once false and no buff name is an empty frame.
	/// </summary>
	private static void Write(AbilityConditionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AbilityConditionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AbilityConditionRule), obj.GetType());
		if (obj.Type != default(AbilityConditionType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Once) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Once, writer); }
		if (obj.Value != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Value, writer); }
		if (obj.BuffName != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.BuffName, writer); }
	}
	/// <summary>
	/// Merges the four fields; the type reader throws on 5 or more, which aborts the read of every
	/// message that encloses this one.
	/// </summary>
	private static AbilityConditionRule Read(AbilityConditionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AbilityConditionRule)BclHelpers.GetUninitializedObject(typeof(AbilityConditionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Type = Read(obj.Type, reader); continue;
			case 2: obj.Once = reader.ReadBoolean(); continue;
			case 3: obj.Value = reader.ReadSingle(); continue;
			case 4: obj.BuffName = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// The type carries no members here, so only the exact-type check runs and its frame is empty.
	/// </summary>
	private static void Write(AbilityParametersPlayAnimationRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AbilityParametersPlayAnimationRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AbilityParametersPlayAnimationRule), obj.GetType());
	}
	/// <summary>
	/// Reads nothing, but still walks and skips each field, so the reader ends exactly at the end
	/// of the frame.
	/// </summary>
	private static AbilityParametersPlayAnimationRule Read(AbilityParametersPlayAnimationRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AbilityParametersPlayAnimationRule)BclHelpers.GetUninitializedObject(typeof(AbilityParametersPlayAnimationRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the mode enum (0 to 2) and three ints for the lane bounds and the target column on
	/// fields 1 to 4; mode 0 and zero ints are left out.
	/// </summary>
	private static void Write(AbilityParametersSwapLaneRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AbilityParametersSwapLaneRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AbilityParametersSwapLaneRule), obj.GetType());
		if (obj.Mode != default(AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Mode, writer); }
		if (obj.MinLane != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinLane, writer); }
		if (obj.MaxLane != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxLane, writer); }
		if (obj.TargetColumn != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.TargetColumn, writer); }
	}
	/// <summary>
	/// Merges mode, lane bounds and target column; the bounds are taken as they come, and their
	/// order relative to each other is not checked here.
	/// </summary>
	private static AbilityParametersSwapLaneRule Read(AbilityParametersSwapLaneRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AbilityParametersSwapLaneRule)BclHelpers.GetUninitializedObject(typeof(AbilityParametersSwapLaneRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Mode = Read(obj.Mode, reader); continue;
			case 2: obj.MinLane = reader.ReadInt32(); continue;
			case 3: obj.MaxLane = reader.ReadInt32(); continue;
			case 4: obj.TargetColumn = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the ability record on fields 1 to 24: name and logic strings, a targeting frame,
	/// three effect lists, two condition frames, eleven fixed32 floats, a flag, two ints, a death
	/// enum and a swap-lane frame.
	/// </summary>
	private static void Write(AbilityRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AbilityRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AbilityRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Logic != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Logic, writer); }
		// Targeting is nested as one length-delimited frame, left out when null.
		if (obj.Targeting != null) WriteSubItem(3, obj.Targeting, writer, Write);
		// Effects, OnCast and OnFinished share the ApplyEffectRule writer and differ only by
		// fields 4, 5 and 6, which is all that keeps the three lists apart on the wire.
		if (obj.Effects != null) foreach (ApplyEffectRule item in obj.Effects) WriteSubItem(4, item, writer, Write);
		if (obj.OnCast != null) foreach (ApplyEffectRule item in obj.OnCast) WriteSubItem(5, item, writer, Write);
		if (obj.OnFinished != null) foreach (ApplyEffectRule item in obj.OnFinished) WriteSubItem(6, item, writer, Write);
		// Condition and While are single frames on fields 7 and 8, each left out when null.
		if (obj.Condition != null) WriteSubItem(7, obj.Condition, writer, Write);
		if (obj.While != null) WriteSubItem(8, obj.While, writer, Write);
		// Timing values go as fixed32 floats, four bytes each, and only when nonzero.
		if (obj.Cooldown != default(float)) { ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Cooldown, writer); }
		if (obj.InitCooldown != default(float)) { ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.InitCooldown, writer); }
		if (obj.CastTime != default(float)) { ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.CastTime, writer); }
		if (obj.FinishTime != default(float)) { ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.FinishTime, writer); }
		if (obj.Duration != default(float)) { ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Duration, writer); }
		if (obj.ChargeUp != default(float)) { ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.ChargeUp, writer); }
		if (obj.Chance != default(float)) { ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Chance, writer); }
		// Continuous is a flag, and the tick count and tick duration that follow are separate
		// fields 17 and 18.
		if (obj.Continuous) { ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Continuous, writer); }
		if (obj.ContinuousTickCount != default(int)) { ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ContinuousTickCount, writer); }
		if (obj.ContinuousTickDuration != default(float)) { ProtoWriter.WriteFieldHeader(18, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.ContinuousTickDuration, writer); }
		if (obj.MultiAction != default(int)) { ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MultiAction, writer); }
		if (obj.AttackSpeedBonus != default(float)) { ProtoWriter.WriteFieldHeader(20, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.AttackSpeedBonus, writer); }
		if (obj.MoveSpeedBonus != default(float)) { ProtoWriter.WriteFieldHeader(21, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MoveSpeedBonus, writer); }
		if (obj.LeapHeight != default(float)) { ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.LeapHeight, writer); }
		// Death allows thirteen wire values, 0 to 12; 0 is skipped, so 1 to 12 are written and 13
		// or more throws.
		if (obj.Death != default(Death)) { ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer); Write(obj.Death, writer); }
		if (obj.SwapLaneParameters != null) WriteSubItem(24, obj.SwapLaneParameters, writer, Write);
	}
	/// <summary>
	/// Merges all 24 fields: single frames such as Targeting merge into the objects already held,
	/// while items of the three effect lists always start new.
	/// </summary>
	private static AbilityRule Read(AbilityRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AbilityRule)BclHelpers.GetUninitializedObject(typeof(AbilityRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Logic = reader.ReadString(); continue;
			case 3: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			// Each item starts from null, so reading into an existing rule appends new effects
			// after the old ones instead of updating them.
			case 4: obj.Effects = ReadList(obj.Effects, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			case 5: obj.OnCast = ReadList(obj.OnCast, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			case 6: obj.OnFinished = ReadList(obj.OnFinished, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			// Condition merges into the held object, so a frame with one field changes only that
			// member.
			case 7: obj.Condition = ReadSubItem(obj.Condition, reader, Read); continue;
			case 8: obj.While = ReadSubItem(obj.While, reader, Read); continue;
			case 9: obj.Cooldown = reader.ReadSingle(); continue;
			case 10: obj.InitCooldown = reader.ReadSingle(); continue;
			case 11: obj.CastTime = reader.ReadSingle(); continue;
			case 12: obj.FinishTime = reader.ReadSingle(); continue;
			case 13: obj.Duration = reader.ReadSingle(); continue;
			case 14: obj.ChargeUp = reader.ReadSingle(); continue;
			case 15: obj.Chance = reader.ReadSingle(); continue;
			case 16: obj.Continuous = reader.ReadBoolean(); continue;
			case 17: obj.ContinuousTickCount = reader.ReadInt32(); continue;
			case 18: obj.ContinuousTickDuration = reader.ReadSingle(); continue;
			case 19: obj.MultiAction = reader.ReadInt32(); continue;
			case 20: obj.AttackSpeedBonus = reader.ReadSingle(); continue;
			case 21: obj.MoveSpeedBonus = reader.ReadSingle(); continue;
			case 22: obj.LeapHeight = reader.ReadSingle(); continue;
			// Death comes back through the checked reader, so 13 or more throws.
			case 23: obj.Death = Read(obj.Death, reader); continue;
			// The swap-lane frame merges into SwapLaneParameters if the rule already has one.
			case 24: obj.SwapLaneParameters = ReadSubItem(obj.SwapLaneParameters, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a count, a minimum level, name and description keys, and three reward ints for gems,
	/// gold and supply on fields 1 to 7.
	/// </summary>
	private static void Write(AchievementLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AchievementLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AchievementLevelRule), obj.GetType());
		if (obj.Count != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Count, writer); }
		if (obj.MinLevel != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinLevel, writer); }
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.DescLocalizationKey != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.DescLocalizationKey, writer); }
		if (obj.Gems != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Gems, writer); }
		if (obj.Gold != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Gold, writer); }
		if (obj.Supply != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Supply, writer); }
	}
	/// <summary>
	/// Merges the seven fields; a level read into a fresh object keeps 0 for any reward missing
	/// from the wire.
	/// </summary>
	private static AchievementLevelRule Read(AchievementLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AchievementLevelRule)BclHelpers.GetUninitializedObject(typeof(AchievementLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Count = reader.ReadInt32(); continue;
			case 2: obj.MinLevel = reader.ReadInt32(); continue;
			case 3: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 4: obj.DescLocalizationKey = reader.ReadString(); continue;
			case 5: obj.Gems = reader.ReadInt32(); continue;
			case 6: obj.Gold = reader.ReadInt32(); continue;
			case 7: obj.Supply = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the achievement on fields 1 to 14: name, type, the level list, two text keys, sort
	/// order, a database id, an upgrade name, an upgrade type as a raw int, currency and level type
	/// enums, and unit, spell and campaign names.
	/// </summary>
	private static void Write(AchievementRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AchievementRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AchievementRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		// AchievementType allows 0 to 16, and 0 is left out.
		if (obj.Type != default(AchievementType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Type, writer); }
		// Each level is its own frame on field 3, in list order.
		if (obj.Levels != null) foreach (AchievementLevelRule item in obj.Levels) WriteSubItem(3, item, writer, Write);
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.DescLocalizationKey != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.DescLocalizationKey, writer); }
		if (obj.SortOrder != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.SortOrder, writer); }
		if (obj.DbId != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.DbId, writer); }
		if (obj.UpgradeName != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradeName, writer); }
		// The upgrade type goes out as its raw int with no range check, so combined bits such as 1
		// | 4 are written as 5.
		if (obj.UpgradeType != default(UpgradeType)) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); Write(obj.UpgradeType, writer); }
		// Currency allows 0 to 4, and the default 0 is left out.
		if (obj.Currency != default(Currency)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); Write(obj.Currency, writer); }
		if (obj.LevelType != default(LevelType)) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); Write(obj.LevelType, writer); }
		if (obj.UnitName != null) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); ProtoWriter.WriteString(obj.UnitName, writer); }
		if (obj.SpellName != null) { ProtoWriter.WriteFieldHeader(13, WireType.String, writer); ProtoWriter.WriteString(obj.SpellName, writer); }
		if (obj.CampaignName != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); ProtoWriter.WriteString(obj.CampaignName, writer); }
	}
	/// <summary>
	/// Merges the achievement: levels on field 3 append as new objects in wire order, and every
	/// enum field is range-checked except the upgrade type, which takes any int.
	/// </summary>
	private static AchievementRule Read(AchievementRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AchievementRule)BclHelpers.GetUninitializedObject(typeof(AchievementRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Type = Read(obj.Type, reader); continue;
			// Each level frame is read into a new AchievementLevelRule, never into a level already
			// listed.
			case 3: obj.Levels = ReadList(obj.Levels, reader, r => ReadSubItem((AchievementLevelRule)null, r, Read)); continue;
			case 4: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 5: obj.DescLocalizationKey = reader.ReadString(); continue;
			case 6: obj.SortOrder = reader.ReadInt32(); continue;
			case 7: obj.DbId = reader.ReadInt32(); continue;
			case 8: obj.UpgradeName = reader.ReadString(); continue;
			case 9: obj.UpgradeType = Read(obj.UpgradeType, reader); continue;
			case 10: obj.Currency = Read(obj.Currency, reader); continue;
			case 11: obj.LevelType = Read(obj.LevelType, reader); continue;
			case 12: obj.UnitName = reader.ReadString(); continue;
			case 13: obj.SpellName = reader.ReadString(); continue;
			case 14: obj.CampaignName = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the AI name and the list of ability names, one header per name under field 2.
	/// </summary>
	private static void Write(AIRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AIRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AIRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Abilities != null) foreach (string item in obj.Abilities) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the name and appends ability names; two separate runs of field 2 end up in one list
	/// in wire order.
	/// </summary>
	private static AIRule Read(AIRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AIRule)BclHelpers.GetUninitializedObject(typeof(AIRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Abilities = ReadList(obj.Abilities, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an attack on fields 1 to 12: an enabled flag, a delay, targeting, damage, attack
	/// type, an instant-kill flag, an fx list, two trigger flags, OnHit and OnDamage frames, and
	/// category strings.
	/// </summary>
	private static void Write(ApplyAttackRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ApplyAttackRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ApplyAttackRule), obj.GetType());
		if (obj.Enabled) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Enabled, writer); }
		if (obj.Delay != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Delay, writer); }
		if (obj.Targeting != null) WriteSubItem(3, obj.Targeting, writer, Write);
		if (obj.Damage != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Damage, writer); }
		// AttackType allows 0 to 4.
		if (obj.AttackType != default(AttackType)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); Write(obj.AttackType, writer); }
		if (obj.InstaKill) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.InstaKill, writer); }
		// Each FxRule is its own frame under field 7.
		if (obj.Fx != null) foreach (FxRule item in obj.Fx) WriteSubItem(7, item, writer, Write);
		if (obj.TriggerInjured) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.TriggerInjured, writer); }
		if (obj.TriggerMeleeReflect) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.TriggerMeleeReflect, writer); }
		// OnHit and OnDamage are single frames, told apart only by fields 10 and 11.
		if (obj.OnHit != null) WriteSubItem(10, obj.OnHit, writer, Write);
		if (obj.OnDamage != null) WriteSubItem(11, obj.OnDamage, writer, Write);
		if (obj.Categories != null) foreach (string item in obj.Categories) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the attack: Fx items are new FxRule objects appended to Fx, Targeting, OnHit and
	/// OnDamage merge into the objects already held, and categories append.
	/// </summary>
	private static ApplyAttackRule Read(ApplyAttackRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ApplyAttackRule)BclHelpers.GetUninitializedObject(typeof(ApplyAttackRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Enabled = reader.ReadBoolean(); continue;
			case 2: obj.Delay = reader.ReadSingle(); continue;
			case 3: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 4: obj.Damage = reader.ReadInt32(); continue;
			case 5: obj.AttackType = Read(obj.AttackType, reader); continue;
			case 6: obj.InstaKill = reader.ReadBoolean(); continue;
			// Each fx frame starts from null, so the appended items never share state with earlier
			// ones.
			case 7: obj.Fx = ReadList(obj.Fx, reader, r => ReadSubItem((FxRule)null, r, Read)); continue;
			case 8: obj.TriggerInjured = reader.ReadBoolean(); continue;
			case 9: obj.TriggerMeleeReflect = reader.ReadBoolean(); continue;
			case 10: obj.OnHit = ReadSubItem(obj.OnHit, reader, Read); continue;
			case 11: obj.OnDamage = ReadSubItem(obj.OnDamage, reader, Read); continue;
			case 12: obj.Categories = ReadList(obj.Categories, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a buff application on fields 1 to 9: enabled, delay, targeting, the buff name, a buff
	/// condition frame, chance and duration floats, a flat shield bonus and a remove flag.
	/// </summary>
	private static void Write(ApplyBuffRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ApplyBuffRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ApplyBuffRule), obj.GetType());
		if (obj.Enabled) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Enabled, writer); }
		if (obj.Delay != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Delay, writer); }
		if (obj.Targeting != null) WriteSubItem(3, obj.Targeting, writer, Write);
		if (obj.Buff != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.Buff, writer); }
		// The condition frame is left out when null, so a reader keeps whatever condition it held.
		if (obj.BuffCondition != null) WriteSubItem(5, obj.BuffCondition, writer, Write);
		if (obj.Chance != default(float)) { ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Chance, writer); }
		if (obj.Duration != default(float)) { ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Duration, writer); }
		if (obj.FlatShieldBonus != default(int)) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.FlatShieldBonus, writer); }
		if (obj.Remove) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Remove, writer); }
	}
	/// <summary>
	/// Merges fields 1 to 9; BuffCondition merges into the condition object already held.
	/// </summary>
	private static ApplyBuffRule Read(ApplyBuffRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ApplyBuffRule)BclHelpers.GetUninitializedObject(typeof(ApplyBuffRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Enabled = reader.ReadBoolean(); continue;
			case 2: obj.Delay = reader.ReadSingle(); continue;
			case 3: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 4: obj.Buff = reader.ReadString(); continue;
			case 5: obj.BuffCondition = ReadSubItem(obj.BuffCondition, reader, Read); continue;
			case 6: obj.Chance = reader.ReadSingle(); continue;
			case 7: obj.Duration = reader.ReadSingle(); continue;
			case 8: obj.FlatShieldBonus = reader.ReadInt32(); continue;
			case 9: obj.Remove = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an effect bundle: an enabled flag, targeting, chance, a duration frame, lists of fx,
	/// attacks, buffs, heals, knockbacks and spawns on fields 5 to 10, an AI name and a death enum.
	/// </summary>
	private static void Write(ApplyEffectRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ApplyEffectRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ApplyEffectRule), obj.GetType());
		if (obj.Enabled) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Enabled, writer); }
		if (obj.Targeting != null) WriteSubItem(2, obj.Targeting, writer, Write);
		if (obj.Chance != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Chance, writer); }
		// Duration is a nested frame here rather than a float, so it is framed like Targeting and
		// left out only when null.
		if (obj.Duration != null) WriteSubItem(4, obj.Duration, writer, Write);
		if (obj.Fx != null) foreach (FxRule item in obj.Fx) WriteSubItem(5, item, writer, Write);
		// Each list element gets its own frame under its field, and an attack can hold its own fx
		// and trigger frames, so the nesting can run several levels deep.
		if (obj.Attacks != null) foreach (ApplyAttackRule item in obj.Attacks) WriteSubItem(6, item, writer, Write);
		if (obj.Buffs != null) foreach (ApplyBuffRule item in obj.Buffs) WriteSubItem(7, item, writer, Write);
		if (obj.Heals != null) foreach (ApplyHealRule item in obj.Heals) WriteSubItem(8, item, writer, Write);
		if (obj.Knockbacks != null) foreach (ApplyKnockbackRule item in obj.Knockbacks) WriteSubItem(9, item, writer, Write);
		if (obj.Spawns != null) foreach (ApplySpawnRule item in obj.Spawns) WriteSubItem(10, item, writer, Write);
		if (obj.AI != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, writer); ProtoWriter.WriteString(obj.AI, writer); }
		// Death shares its writer with the ability record, allowing 0 to 12.
		if (obj.Death != default(Death)) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); Write(obj.Death, writer); }
	}
	/// <summary>
	/// Merges the effect; each of the six lists appends new items read from null, so reading the
	/// same message twice into one object doubles every list.
	/// </summary>
	private static ApplyEffectRule Read(ApplyEffectRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ApplyEffectRule)BclHelpers.GetUninitializedObject(typeof(ApplyEffectRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Enabled = reader.ReadBoolean(); continue;
			case 2: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 3: obj.Chance = reader.ReadSingle(); continue;
			// Duration merges into the object already held, so a frame holding a single field
			// changes only that member.
			case 4: obj.Duration = ReadSubItem(obj.Duration, reader, Read); continue;
			case 5: obj.Fx = ReadList(obj.Fx, reader, r => ReadSubItem((FxRule)null, r, Read)); continue;
			case 6: obj.Attacks = ReadList(obj.Attacks, reader, r => ReadSubItem((ApplyAttackRule)null, r, Read)); continue;
			case 7: obj.Buffs = ReadList(obj.Buffs, reader, r => ReadSubItem((ApplyBuffRule)null, r, Read)); continue;
			case 8: obj.Heals = ReadList(obj.Heals, reader, r => ReadSubItem((ApplyHealRule)null, r, Read)); continue;
			case 9: obj.Knockbacks = ReadList(obj.Knockbacks, reader, r => ReadSubItem((ApplyKnockbackRule)null, r, Read)); continue;
			case 10: obj.Spawns = ReadList(obj.Spawns, reader, r => ReadSubItem((ApplySpawnRule)null, r, Read)); continue;
			case 11: obj.AI = reader.ReadString(); continue;
			case 12: obj.Death = Read(obj.Death, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes enabled, delay, targeting and the heal amount on fields 1 to 4.
	/// </summary>
	private static void Write(ApplyHealRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ApplyHealRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ApplyHealRule), obj.GetType());
		if (obj.Enabled) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Enabled, writer); }
		if (obj.Delay != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Delay, writer); }
		if (obj.Targeting != null) WriteSubItem(3, obj.Targeting, writer, Write);
		if (obj.Heal != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Heal, writer); }
	}
	/// <summary>
	/// Merges the heal; a heal of 0 is never on the wire, so merging keeps the earlier amount.
	/// </summary>
	private static ApplyHealRule Read(ApplyHealRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ApplyHealRule)BclHelpers.GetUninitializedObject(typeof(ApplyHealRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Enabled = reader.ReadBoolean(); continue;
			case 2: obj.Delay = reader.ReadSingle(); continue;
			case 3: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 4: obj.Heal = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes enabled, delay, targeting and four fixed32 floats for chance, distance, duration and
	/// height on fields 4 to 7.
	/// </summary>
	private static void Write(ApplyKnockbackRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ApplyKnockbackRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ApplyKnockbackRule), obj.GetType());
		if (obj.Enabled) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Enabled, writer); }
		if (obj.Delay != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Delay, writer); }
		if (obj.Targeting != null) WriteSubItem(3, obj.Targeting, writer, Write);
		if (obj.Chance != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Chance, writer); }
		if (obj.Distance != default(float)) { ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Distance, writer); }
		if (obj.Duration != default(float)) { ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Duration, writer); }
		if (obj.Height != default(float)) { ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Height, writer); }
	}
	/// <summary>
	/// Merges the knockback; each float that is absent from the message keeps its old value.
	/// </summary>
	private static ApplyKnockbackRule Read(ApplyKnockbackRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ApplyKnockbackRule)BclHelpers.GetUninitializedObject(typeof(ApplyKnockbackRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Enabled = reader.ReadBoolean(); continue;
			case 2: obj.Delay = reader.ReadSingle(); continue;
			case 3: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 4: obj.Chance = reader.ReadSingle(); continue;
			case 5: obj.Distance = reader.ReadSingle(); continue;
			case 6: obj.Duration = reader.ReadSingle(); continue;
			case 7: obj.Height = reader.ReadSingle(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a spawn: delay on field 1, column and row enums, two frames on fields 4 and 5, and a
	/// facing enum on field 6.
	/// </summary>
	private static void Write(ApplySpawnRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ApplySpawnRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ApplySpawnRule), obj.GetType());
		if (obj.Delay != default(float)) { ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Delay, writer); }
		// ColumnSpawnType allows 0 to 3, and 0 is skipped.
		if (obj.Column != default(ColumnSpawnType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Column, writer); }
		// The row enum has one wire value, 0, which is also its default, so the row is never
		// written and any nonzero Row throws in the enum writer.
		if (obj.Row != default(RowSpawnType)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); Write(obj.Row, writer); }
		if (obj.Viking != null) WriteSubItem(4, obj.Viking, writer, Write);
		if (obj.Projectile != null) WriteSubItem(5, obj.Projectile, writer, Write);
		// Facing allows 0 and 1, and only 1 is ever written.
		if (obj.Facing != default(Facing)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); Write(obj.Facing, writer); }
	}
	/// <summary>
	/// Merges the spawn; a row on the wire other than 0 throws, and the two frames merge into the
	/// objects held.
	/// </summary>
	private static ApplySpawnRule Read(ApplySpawnRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ApplySpawnRule)BclHelpers.GetUninitializedObject(typeof(ApplySpawnRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Delay = reader.ReadSingle(); continue;
			case 2: obj.Column = Read(obj.Column, reader); continue;
			case 3: obj.Row = Read(obj.Row, reader); continue;
			case 4: obj.Viking = ReadSubItem(obj.Viking, reader, Read); continue;
			case 5: obj.Projectile = ReadSubItem(obj.Projectile, reader, Read); continue;
			case 6: obj.Facing = Read(obj.Facing, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the army limits: the name, three maximum counts, and banned unit, spell and ultimate
	/// name lists on fields 5 to 7.
	/// </summary>
	private static void Write(ArmyRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ArmyRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ArmyRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.MaxUnits != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxUnits, writer); }
		if (obj.MaxSpells != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxSpells, writer); }
		if (obj.MaxUltimates != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxUltimates, writer); }
		if (obj.BannedUnits != null) foreach (string item in obj.BannedUnits) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.BannedSpells != null) foreach (string item in obj.BannedSpells) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.BannedUltimates != null) foreach (string item in obj.BannedUltimates) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the limits; the banned lists append, so bans from two messages are joined and
	/// duplicates are kept.
	/// </summary>
	private static ArmyRule Read(ArmyRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ArmyRule)BclHelpers.GetUninitializedObject(typeof(ArmyRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.MaxUnits = reader.ReadInt32(); continue;
			case 3: obj.MaxSpells = reader.ReadInt32(); continue;
			case 4: obj.MaxUltimates = reader.ReadInt32(); continue;
			case 5: obj.BannedUnits = ReadList(obj.BannedUnits, reader, r => r.ReadString()); continue;
			case 6: obj.BannedSpells = ReadList(obj.BannedSpells, reader, r => r.ReadString()); continue;
			case 7: obj.BannedUltimates = ReadList(obj.BannedUltimates, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the attached unit's name and an attachment point enum with ten wire values, 0 to 9.
	/// </summary>
	private static void Write(AttachedUnitRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(AttachedUnitRule)) TypeModel.ThrowUnexpectedSubtype(typeof(AttachedUnitRule), obj.GetType());
		if (obj.Unit != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Unit, writer); }
		if (obj.AttachmentPoint != default(AttachmentPoint)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.AttachmentPoint, writer); }
	}
	/// <summary>
	/// Merges the unit name and attachment point; a point of 10 or more throws.
	/// </summary>
	private static AttachedUnitRule Read(AttachedUnitRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (AttachedUnitRule)BclHelpers.GetUninitializedObject(typeof(AttachedUnitRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Unit = reader.ReadString(); continue;
			case 2: obj.AttachmentPoint = Read(obj.AttachmentPoint, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes three fixed32 factors on fields 1 to 3 and the generic ability tag list on field 4.
	/// </summary>
	private static void Write(BattleRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BattleRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BattleRule), obj.GetType());
		if (obj.CooldownSellFactor != default(float)) { ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.CooldownSellFactor, writer); }
		if (obj.MojoSellFactor != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MojoSellFactor, writer); }
		if (obj.VikingWarningDistance != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.VikingWarningDistance, writer); }
		if (obj.GenericAbilityTags != null) foreach (string item in obj.GenericAbilityTags) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the factors and appends tags to the list held.
	/// </summary>
	private static BattleRule Read(BattleRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BattleRule)BclHelpers.GetUninitializedObject(typeof(BattleRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.CooldownSellFactor = reader.ReadSingle(); continue;
			case 2: obj.MojoSellFactor = reader.ReadSingle(); continue;
			case 3: obj.VikingWarningDistance = reader.ReadSingle(); continue;
			case 4: obj.GenericAbilityTags = ReadList(obj.GenericAbilityTags, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the condition type, 0 or 1, and the buff names it refers to, one header per name on
	/// field 2.
	/// </summary>
	private static void Write(BuffConditionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuffConditionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuffConditionRule), obj.GetType());
		if (obj.Type != default(BuffConditionType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Buffs != null) foreach (string item in obj.Buffs) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the type and appends buff names; a type of 2 or more throws.
	/// </summary>
	private static BuffConditionRule Read(BuffConditionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuffConditionRule)BclHelpers.GetUninitializedObject(typeof(BuffConditionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Type = Read(obj.Type, reader); continue;
			case 2: obj.Buffs = ReadList(obj.Buffs, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an effect type with eleven wire values, a flat bonus int, a float bonus and two
	/// per-second ints on fields 1 to 5.
	/// </summary>
	private static void Write(BuffEffectRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuffEffectRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuffEffectRule), obj.GetType());
		if (obj.Type != default(BuffEffectType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.FlatBonus != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.FlatBonus, writer); }
		if (obj.Bonus != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Bonus, writer); }
		if (obj.DamagePerSecond != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.DamagePerSecond, writer); }
		if (obj.HealPerSecond != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.HealPerSecond, writer); }
	}
	/// <summary>
	/// Merges the effect; FlatBonus is a varint on field 2 and Bonus a fixed32 on field 3, so the
	/// two cannot be mixed up on the wire.
	/// </summary>
	private static BuffEffectRule Read(BuffEffectRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuffEffectRule)BclHelpers.GetUninitializedObject(typeof(BuffEffectRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Type = Read(obj.Type, reader); continue;
			case 2: obj.FlatBonus = reader.ReadInt32(); continue;
			case 3: obj.Bonus = reader.ReadSingle(); continue;
			case 4: obj.DamagePerSecond = reader.ReadInt32(); continue;
			case 5: obj.HealPerSecond = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the color array as one fixed32 per element on field 1, decolor and overbright floats,
	/// and two visual lists on fields 7 and 8; fields 4 to 6 are not written.
	/// </summary>
	private static void Write(BuffFxRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuffFxRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuffFxRule), obj.GetType());
		// Array elements are written even when 0, so a color of {1, 0, 0, 1} gives four headers
		// and four floats.
		if (obj.Color != null) foreach (float item in obj.Color) { ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer); ProtoWriter.WriteSingle(item, writer); }
		if (obj.Decolor != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Decolor, writer); }
		if (obj.Overbright != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Overbright, writer); }
		if (obj.Visuals != null) foreach (BuffFxVisualRule item in obj.Visuals) WriteSubItem(7, item, writer, Write);
		if (obj.OnExpired != null) foreach (BuffFxVisualRule item in obj.OnExpired) WriteSubItem(8, item, writer, Write);
	}
	/// <summary>
	/// Merges the fx; each of the three arrays is rebuilt on each run, and fields 4 to 6 fall to
	/// SkipField.
	/// </summary>
	private static BuffFxRule Read(BuffFxRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuffFxRule)BclHelpers.GetUninitializedObject(typeof(BuffFxRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			// An array cannot grow, so the old elements are copied into a new list, the run is
			// appended, and a new array replaces the old one: Color {1, 0.5} plus a run of two
			// gives four elements. A null array starts from a new list.
			case 1: obj.Color = ReadList(obj.Color == null ? null : new List<float>(obj.Color), reader, r => r.ReadSingle()).ToArray(); continue;
			case 2: obj.Decolor = reader.ReadSingle(); continue;
			case 3: obj.Overbright = reader.ReadSingle(); continue;
			// Visuals and OnExpired are rebuilt the same way, each item read from null into a new
			// BuffFxVisualRule.
			case 7: obj.Visuals = ReadList(obj.Visuals == null ? null : new List<BuffFxVisualRule>(obj.Visuals), reader, r => ReadSubItem((BuffFxVisualRule)null, r, Read)).ToArray(); continue;
			case 8: obj.OnExpired = ReadList(obj.OnExpired == null ? null : new List<BuffFxVisualRule>(obj.OnExpired), reader, r => ReadSubItem((BuffFxVisualRule)null, r, Read)).ToArray(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the visual name and the attachment point, 0 to 9.
	/// </summary>
	private static void Write(BuffFxVisualRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuffFxVisualRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuffFxVisualRule), obj.GetType());
		if (obj.Visual != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Visual, writer); }
		if (obj.AttachmentPoint != default(AttachmentPoint)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.AttachmentPoint, writer); }
	}
	/// <summary>
	/// Merges the name and point; a point of 10 or more throws.
	/// </summary>
	private static BuffFxVisualRule Read(BuffFxVisualRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuffFxVisualRule)BclHelpers.GetUninitializedObject(typeof(BuffFxVisualRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Visual = reader.ReadString(); continue;
			case 2: obj.AttachmentPoint = Read(obj.AttachmentPoint, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a buff: name, a status mask as a raw int, the effect list on field 3, one fx frame on
	/// field 4, expiry effects on field 5 and the names of buffs it removes on field 6.
	/// </summary>
	private static void Write(BuffRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuffRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuffRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		// The status mask goes out as its int; a mask of 0 is left out like any other default.
		if (obj.Status != default(StatusEffectMask)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Status, writer); }
		if (obj.Effects != null) foreach (BuffEffectRule item in obj.Effects) WriteSubItem(3, item, writer, Write);
		if (obj.Fx != null) WriteSubItem(4, obj.Fx, writer, Write);
		if (obj.OnExpired != null) foreach (ApplyEffectRule item in obj.OnExpired) WriteSubItem(5, item, writer, Write);
		if (obj.RemovesBuffs != null) foreach (string item in obj.RemovesBuffs) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the buff; Fx merges into the fx object held, while effects, expiry effects and
	/// removed names append.
	/// </summary>
	private static BuffRule Read(BuffRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuffRule)BclHelpers.GetUninitializedObject(typeof(BuffRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			// The mask reader takes any int, so bits with no named member survive the round trip.
			case 2: obj.Status = Read(obj.Status, reader); continue;
			case 3: obj.Effects = ReadList(obj.Effects, reader, r => ReadSubItem((BuffEffectRule)null, r, Read)); continue;
			case 4: obj.Fx = ReadSubItem(obj.Fx, reader, Read); continue;
			case 5: obj.OnExpired = ReadList(obj.OnExpired, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			case 6: obj.RemovesBuffs = ReadList(obj.RemovesBuffs, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a building level: name, index, currency with its capacity and rate, a storage map
	/// keyed by currency, starting mojo, a prefab level, and upgrade and stat lists on fields 9 and
	/// 10.
	/// </summary>
	private static void Write(BuildingLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuildingLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuildingLevelRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Index != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Index, writer); }
		if (obj.Currency != default(Currency)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); Write(obj.Currency, writer); }
		if (obj.CurrencyCapacity != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.CurrencyCapacity, writer); }
		if (obj.CurrencyPerSecond != default(float)) { ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.CurrencyPerSecond, writer); }
		// Each storage entry writes its currency key and its amount even when the amount is 0,
		// because the pair writers do not skip defaults.
		if (obj.Storage != null) foreach (KeyValuePair<Currency, int> item in obj.Storage) WriteSubItem(6, item, writer, Write);
		if (obj.MojoAtLevelStart != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MojoAtLevelStart, writer); }
		if (obj.PrefabLevel != default(int)) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.PrefabLevel, writer); }
		if (obj.Upgrades != null) foreach (LevelUpgradeRule item in obj.Upgrades) WriteSubItem(9, item, writer, Write);
		if (obj.Stats != null) foreach (LevelStatRule item in obj.Stats) WriteSubItem(10, item, writer, Write);
	}
	/// <summary>
	/// Merges the level; Storage fills in place, and a currency seen twice keeps its later amount.
	/// </summary>
	private static BuildingLevelRule Read(BuildingLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuildingLevelRule)BclHelpers.GetUninitializedObject(typeof(BuildingLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Index = reader.ReadInt32(); continue;
			case 3: obj.Currency = Read(obj.Currency, reader); continue;
			case 4: obj.CurrencyCapacity = reader.ReadInt32(); continue;
			case 5: obj.CurrencyPerSecond = reader.ReadSingle(); continue;
			// A storage key outside 0 to 4 throws in the currency reader.
			case 6: obj.Storage = ReadMap(obj.Storage ?? new Dictionary<Currency, int>(), reader, Read); continue;
			case 7: obj.MojoAtLevelStart = reader.ReadInt32(); continue;
			case 8: obj.PrefabLevel = reader.ReadInt32(); continue;
			case 9: obj.Upgrades = ReadList(obj.Upgrades, reader, r => ReadSubItem((LevelUpgradeRule)null, r, Read)); continue;
			case 10: obj.Stats = ReadList(obj.Stats, reader, r => ReadSubItem((LevelStatRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the building name, its levels as frames on field 2, the icon, the name key and the
	/// sort order.
	/// </summary>
	private static void Write(BuildingRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(BuildingRule)) TypeModel.ThrowUnexpectedSubtype(typeof(BuildingRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Levels != null) foreach (BuildingLevelRule item in obj.Levels) WriteSubItem(2, item, writer, Write);
		if (obj.IconName != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.IconName, writer); }
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.SortOrder != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.SortOrder, writer); }
	}
	/// <summary>
	/// Merges the building; levels append as new objects in wire order, which is the order they had
	/// in the list when written.
	/// </summary>
	private static BuildingRule Read(BuildingRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (BuildingRule)BclHelpers.GetUninitializedObject(typeof(BuildingRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Levels = ReadList(obj.Levels, reader, r => ReadSubItem((BuildingLevelRule)null, r, Read)); continue;
			case 3: obj.IconName = reader.ReadString(); continue;
			case 4: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 5: obj.SortOrder = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a chapter on fields 1 to 9: index, name, name key, campaign name, level names, a
	/// required building with its level, background and a coming-soon flag.
	/// </summary>
	private static void Write(CampaignChapterRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(CampaignChapterRule)) TypeModel.ThrowUnexpectedSubtype(typeof(CampaignChapterRule), obj.GetType());
		// An index of 0 is left out and reads back as 0 only into a fresh object.
		if (obj.Index != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Index, writer); }
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.CampaignName != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.CampaignName, writer); }
		if (obj.LevelNames != null) foreach (string item in obj.LevelNames) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.RequiresBuilding != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(obj.RequiresBuilding, writer); }
		if (obj.RequiresBuildingLevel != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.RequiresBuildingLevel, writer); }
		if (obj.Background != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); ProtoWriter.WriteString(obj.Background, writer); }
		if (obj.ComingSoon) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.ComingSoon, writer); }
	}
	/// <summary>
	/// Merges the chapter; level names append to the list held.
	/// </summary>
	private static CampaignChapterRule Read(CampaignChapterRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (CampaignChapterRule)BclHelpers.GetUninitializedObject(typeof(CampaignChapterRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Index = reader.ReadInt32(); continue;
			case 2: obj.Name = reader.ReadString(); continue;
			case 3: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 4: obj.CampaignName = reader.ReadString(); continue;
			case 5: obj.LevelNames = ReadList(obj.LevelNames, reader, r => r.ReadString()); continue;
			case 6: obj.RequiresBuilding = reader.ReadString(); continue;
			case 7: obj.RequiresBuildingLevel = reader.ReadInt32(); continue;
			case 8: obj.Background = reader.ReadString(); continue;
			case 9: obj.ComingSoon = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the campaign name, sort order, level names, the chapter list on field 4 and an
	/// analytics id.
	/// </summary>
	private static void Write(CampaignRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(CampaignRule)) TypeModel.ThrowUnexpectedSubtype(typeof(CampaignRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.SortOrder != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.SortOrder, writer); }
		if (obj.LevelNames != null) foreach (string item in obj.LevelNames) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.Chapters != null) foreach (CampaignChapterRule item in obj.Chapters) WriteSubItem(4, item, writer, Write);
		if (obj.AnalyticsId != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.AnalyticsId, writer); }
	}
	/// <summary>
	/// Merges the campaign; chapters are new objects appended in wire order.
	/// </summary>
	private static CampaignRule Read(CampaignRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (CampaignRule)BclHelpers.GetUninitializedObject(typeof(CampaignRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.SortOrder = reader.ReadInt32(); continue;
			case 3: obj.LevelNames = ReadList(obj.LevelNames, reader, r => r.ReadString()); continue;
			case 4: obj.Chapters = ReadList(obj.Chapters, reader, r => ReadSubItem((CampaignChapterRule)null, r, Read)); continue;
			case 5: obj.AnalyticsId = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes ticks, tick duration, initial delay and a logic name on fields 1 to 4.
	/// </summary>
	private static void Write(DurationRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(DurationRule)) TypeModel.ThrowUnexpectedSubtype(typeof(DurationRule), obj.GetType());
		if (obj.Ticks != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Ticks, writer); }
		if (obj.TickDuration != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.TickDuration, writer); }
		if (obj.InitialDelay != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.InitialDelay, writer); }
		if (obj.Logic != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.Logic, writer); }
	}
	/// <summary>
	/// Merges the duration; a zero tick count or delay is simply absent, so merging keeps the old
	/// one.
	/// </summary>
	private static DurationRule Read(DurationRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (DurationRule)BclHelpers.GetUninitializedObject(typeof(DurationRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Ticks = reader.ReadInt32(); continue;
			case 2: obj.TickDuration = reader.ReadSingle(); continue;
			case 3: obj.InitialDelay = reader.ReadSingle(); continue;
			case 4: obj.Logic = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a power level and a count on fields 1 and 2.
	/// </summary>
	private static void Write(EnemyDistributionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(EnemyDistributionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(EnemyDistributionRule), obj.GetType());
		if (obj.PowerLevel != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.PowerLevel, writer); }
		if (obj.Count != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Count, writer); }
	}
	/// <summary>
	/// Merges both ints; an empty frame changes nothing.
	/// </summary>
	private static EnemyDistributionRule Read(EnemyDistributionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (EnemyDistributionRule)BclHelpers.GetUninitializedObject(typeof(EnemyDistributionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.PowerLevel = reader.ReadInt32(); continue;
			case 2: obj.Count = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the power level and the enemy and boss power levels on fields 1 to 3.
	/// </summary>
	private static void Write(EnemyPowerLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(EnemyPowerLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(EnemyPowerLevelRule), obj.GetType());
		if (obj.PowerLevel != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.PowerLevel, writer); }
		if (obj.EnemyPowerLevel != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.EnemyPowerLevel, writer); }
		if (obj.BossPowerLevel != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.BossPowerLevel, writer); }
	}
	/// <summary>
	/// Merges the three ints.
	/// </summary>
	private static EnemyPowerLevelRule Read(EnemyPowerLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (EnemyPowerLevelRule)BclHelpers.GetUninitializedObject(typeof(EnemyPowerLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.PowerLevel = reader.ReadInt32(); continue;
			case 2: obj.EnemyPowerLevel = reader.ReadInt32(); continue;
			case 3: obj.BossPowerLevel = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes cost, mojo reward and the two lane bounds on fields 1 to 4.
	/// </summary>
	private static void Write(EnemyUnitLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(EnemyUnitLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(EnemyUnitLevelRule), obj.GetType());
		if (obj.Cost != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Cost, writer); }
		if (obj.MojoReward != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MojoReward, writer); }
		if (obj.MinLane != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinLane, writer); }
		if (obj.MaxLane != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxLane, writer); }
	}
	/// <summary>
	/// Merges the four ints with no check between the lane bounds.
	/// </summary>
	private static EnemyUnitLevelRule Read(EnemyUnitLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (EnemyUnitLevelRule)BclHelpers.GetUninitializedObject(typeof(EnemyUnitLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Cost = reader.ReadInt32(); continue;
			case 2: obj.MojoReward = reader.ReadInt32(); continue;
			case 3: obj.MinLane = reader.ReadInt32(); continue;
			case 4: obj.MaxLane = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a power level, a map from enemy name to weight as entry frames on field 2, and a
	/// random weight.
	/// </summary>
	private static void Write(EnemyWeightRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(EnemyWeightRule)) TypeModel.ThrowUnexpectedSubtype(typeof(EnemyWeightRule), obj.GetType());
		if (obj.PowerLevel != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.PowerLevel, writer); }
		// Each weight entry carries its name and weight, and a weight of 0 is still written inside
		// the entry.
		if (obj.EnemyWeights != null) foreach (KeyValuePair<string, int> item in obj.EnemyWeights) WriteSubItem(2, item, writer, Write);
		if (obj.RandomWeight != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.RandomWeight, writer); }
	}
	/// <summary>
	/// Merges the weights; EnemyWeights fills in place, and a name sent twice keeps the later
	/// weight.
	/// </summary>
	private static EnemyWeightRule Read(EnemyWeightRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (EnemyWeightRule)BclHelpers.GetUninitializedObject(typeof(EnemyWeightRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.PowerLevel = reader.ReadInt32(); continue;
			case 2: obj.EnemyWeights = ReadMap(obj.EnemyWeights ?? new Dictionary<string, int>(), reader, Read); continue;
			case 3: obj.RandomWeight = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an fx on fields 1 to 11: delay, visual name with x and y offsets, sound and sound
	/// tag, a count, a centering enum, an attachment point, camera shake and a vibration flag.
	/// </summary>
	private static void Write(FxRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(FxRule)) TypeModel.ThrowUnexpectedSubtype(typeof(FxRule), obj.GetType());
		if (obj.Delay != default(float)) { ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Delay, writer); }
		if (obj.Visual != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Visual, writer); }
		if (obj.VisualX != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.VisualX, writer); }
		if (obj.VisualY != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.VisualY, writer); }
		if (obj.Sound != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.Sound, writer); }
		if (obj.SoundTag != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(obj.SoundTag, writer); }
		if (obj.Count != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Count, writer); }
		// The centering enum allows 0 to 2.
		if (obj.CenterAt != default(RelativeTargetingType)) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); Write(obj.CenterAt, writer); }
		if (obj.AttachmentPoint != default(AttachmentPoint)) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); Write(obj.AttachmentPoint, writer); }
		if (obj.CameraShake != default(float)) { ProtoWriter.WriteFieldHeader(10, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.CameraShake, writer); }
		if (obj.Vibration) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Vibration, writer); }
	}
	/// <summary>
	/// Merges the fx; CenterAt allows 0 to 2 and AttachmentPoint 0 to 9, and other numbers throw.
	/// </summary>
	private static FxRule Read(FxRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (FxRule)BclHelpers.GetUninitializedObject(typeof(FxRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Delay = reader.ReadSingle(); continue;
			case 2: obj.Visual = reader.ReadString(); continue;
			case 3: obj.VisualX = reader.ReadSingle(); continue;
			case 4: obj.VisualY = reader.ReadSingle(); continue;
			case 5: obj.Sound = reader.ReadString(); continue;
			case 6: obj.SoundTag = reader.ReadString(); continue;
			case 7: obj.Count = reader.ReadInt32(); continue;
			case 8: obj.CenterAt = Read(obj.CenterAt, reader); continue;
			case 9: obj.AttachmentPoint = Read(obj.AttachmentPoint, reader); continue;
			case 10: obj.CameraShake = reader.ReadSingle(); continue;
			case 11: obj.Vibration = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the settings as one frame on field 1; null settings leave the message empty.
	/// </summary>
	private static void Write(GameRules obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(GameRules)) TypeModel.ThrowUnexpectedSubtype(typeof(GameRules), obj.GetType());
		if (obj.Settings != null) WriteSubItem(1, obj.Settings, writer, Write);
	}
	/// <summary>
	/// Reads field 1 into the settings object already held, so a second field 1 merges into it
	/// rather than replacing it.
	/// </summary>
	private static GameRules Read(GameRules obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (GameRules)BclHelpers.GetUninitializedObject(typeof(GameRules)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Settings = ReadSubItem(obj.Settings, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes only the price limit list, each limit as a frame on field 7; fields 1 to 6 are not
	/// used.
	/// </summary>
	private static void Write(GoldConversionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(GoldConversionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(GoldConversionRule), obj.GetType());
		if (obj.PriceLimits != null) foreach (PriceLimit item in obj.PriceLimits) WriteSubItem(7, item, writer, Write);
	}
	/// <summary>
	/// Reads field 7 into PriceLimits by appending; every other number, 1 to 6 included, is
	/// skipped.
	/// </summary>
	private static GoldConversionRule Read(GoldConversionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (GoldConversionRule)BclHelpers.GetUninitializedObject(typeof(GoldConversionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 7: obj.PriceLimits = ReadList(obj.PriceLimits, reader, r => ReadSubItem((PriceLimit)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the lane name and its row and column bounds on fields 1 to 5.
	/// </summary>
	private static void Write(LaneRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(LaneRule)) TypeModel.ThrowUnexpectedSubtype(typeof(LaneRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.MinRow != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinRow, writer); }
		if (obj.MaxRow != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxRow, writer); }
		if (obj.MinColumn != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinColumn, writer); }
		if (obj.MaxColumn != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MaxColumn, writer); }
	}
	/// <summary>
	/// Merges the bounds; a bound of 0 is never on the wire, so it comes only from a fresh object's
	/// zeroed state.
	/// </summary>
	private static LaneRule Read(LaneRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (LaneRule)BclHelpers.GetUninitializedObject(typeof(LaneRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.MinRow = reader.ReadInt32(); continue;
			case 3: obj.MaxRow = reader.ReadInt32(); continue;
			case 4: obj.MinColumn = reader.ReadInt32(); continue;
			case 5: obj.MaxColumn = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a name and a sprite name on fields 1 and 2.
	/// </summary>
	private static void Write(LevelBackgroundRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(LevelBackgroundRule)) TypeModel.ThrowUnexpectedSubtype(typeof(LevelBackgroundRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Sprite != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Sprite, writer); }
	}
	/// <summary>
	/// Merges the two strings.
	/// </summary>
	private static LevelBackgroundRule Read(LevelBackgroundRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (LevelBackgroundRule)BclHelpers.GetUninitializedObject(typeof(LevelBackgroundRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Sprite = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a template on fields 1 to 15: name, layer and mode enums, width and height, army,
	/// lane, resource, tile map and background names, objective and power curve lists, special
	/// enemy weights, a music playlist array and an ambience sound.
	/// </summary>
	private static void Write(LevelTemplateRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(LevelTemplateRule)) TypeModel.ThrowUnexpectedSubtype(typeof(LevelTemplateRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		// TemplateLayer allows 0 to 3 and GameMode 0 and 1, and 0 is skipped for both.
		if (obj.Layer != default(TemplateLayer)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Layer, writer); }
		if (obj.Mode != default(GameMode)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); Write(obj.Mode, writer); }
		if (obj.Width != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Width, writer); }
		if (obj.Height != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Height, writer); }
		if (obj.Army != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(obj.Army, writer); }
		if (obj.Lane != null) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); ProtoWriter.WriteString(obj.Lane, writer); }
		if (obj.Resource != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); ProtoWriter.WriteString(obj.Resource, writer); }
		if (obj.TileMap != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); ProtoWriter.WriteString(obj.TileMap, writer); }
		if (obj.Background != null) { ProtoWriter.WriteFieldHeader(10, WireType.String, writer); ProtoWriter.WriteString(obj.Background, writer); }
		if (obj.Objectives != null) foreach (string item in obj.Objectives) { ProtoWriter.WriteFieldHeader(11, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.PowerCurves != null) foreach (string item in obj.PowerCurves) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		// Each special weight rule is its own frame on field 13.
		if (obj.SpecialEnemyWeights != null) foreach (EnemyWeightRule item in obj.SpecialEnemyWeights) WriteSubItem(13, item, writer, Write);
		if (obj.MusicPlaylist != null) foreach (string item in obj.MusicPlaylist) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.AmbienceSound != null) { ProtoWriter.WriteFieldHeader(15, WireType.String, writer); ProtoWriter.WriteString(obj.AmbienceSound, writer); }
	}
	/// <summary>
	/// Merges the template; the lists append, and the playlist array is rebuilt with its old names
	/// first.
	/// </summary>
	private static LevelTemplateRule Read(LevelTemplateRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (LevelTemplateRule)BclHelpers.GetUninitializedObject(typeof(LevelTemplateRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Layer = Read(obj.Layer, reader); continue;
			case 3: obj.Mode = Read(obj.Mode, reader); continue;
			case 4: obj.Width = reader.ReadInt32(); continue;
			case 5: obj.Height = reader.ReadInt32(); continue;
			case 6: obj.Army = reader.ReadString(); continue;
			case 7: obj.Lane = reader.ReadString(); continue;
			case 8: obj.Resource = reader.ReadString(); continue;
			case 9: obj.TileMap = reader.ReadString(); continue;
			case 10: obj.Background = reader.ReadString(); continue;
			case 11: obj.Objectives = ReadList(obj.Objectives, reader, r => r.ReadString()); continue;
			case 12: obj.PowerCurves = ReadList(obj.PowerCurves, reader, r => r.ReadString()); continue;
			case 13: obj.SpecialEnemyWeights = ReadList(obj.SpecialEnemyWeights, reader, r => ReadSubItem((EnemyWeightRule)null, r, Read)); continue;
			// The playlist is an array, so it is copied into a list, extended with the run, and
			// turned back into a new array; a null array starts empty.
			case 14: obj.MusicPlaylist = ReadList(obj.MusicPlaylist == null ? null : new List<string>(obj.MusicPlaylist), reader, r => r.ReadString()).ToArray(); continue;
			case 15: obj.AmbienceSound = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the upgrade name, unlock level, icon and name key on fields 1 to 4.
	/// </summary>
	private static void Write(LevelUpgradeRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(LevelUpgradeRule)) TypeModel.ThrowUnexpectedSubtype(typeof(LevelUpgradeRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.UnlockLevel != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.UnlockLevel, writer); }
		if (obj.IconName != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.IconName, writer); }
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
	}
	/// <summary>
	/// Merges the four fields.
	/// </summary>
	private static LevelUpgradeRule Read(LevelUpgradeRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (LevelUpgradeRule)BclHelpers.GetUninitializedObject(typeof(LevelUpgradeRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.UnlockLevel = reader.ReadInt32(); continue;
			case 3: obj.IconName = reader.ReadString(); continue;
			case 4: obj.NameLocalizationKey = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the name, the objective type and a column. The type has one wire value, 0, which is
	/// the default, so it never appears on the wire and any other value throws.
	/// </summary>
	private static void Write(ObjectiveRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ObjectiveRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ObjectiveRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Type != default(ObjectiveType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Column != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Column, writer); }
	}
	/// <summary>
	/// Merges the objective; a type field on the wire must be 0, and anything else throws.
	/// </summary>
	private static ObjectiveRule Read(ObjectiveRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ObjectiveRule)BclHelpers.GetUninitializedObject(typeof(ObjectiveRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Type = Read(obj.Type, reader); continue;
			case 3: obj.Column = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the effect list on field 1 and the names of buffs to remove on field 2.
	/// </summary>
	private static void Write(OnAttackRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(OnAttackRule)) TypeModel.ThrowUnexpectedSubtype(typeof(OnAttackRule), obj.GetType());
		if (obj.Effects != null) foreach (ApplyEffectRule item in obj.Effects) WriteSubItem(1, item, writer, Write);
		if (obj.RemovesBuffs != null) foreach (string item in obj.RemovesBuffs) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Appends effects as new objects and appends buff names.
	/// </summary>
	private static OnAttackRule Read(OnAttackRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (OnAttackRule)BclHelpers.GetUninitializedObject(typeof(OnAttackRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Effects = ReadList(obj.Effects, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			case 2: obj.RemovesBuffs = ReadList(obj.RemovesBuffs, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the active ability name on field 1, then the unsellable flag and two per-second
	/// floats on fields 5 to 7; fields 2 to 4 are not used.
	/// </summary>
	private static void Write(PlayerUnitLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(PlayerUnitLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(PlayerUnitLevelRule), obj.GetType());
		if (obj.ActiveAbility != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.ActiveAbility, writer); }
		if (obj.Unsellable) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Unsellable, writer); }
		if (obj.MojoPerSecond != default(float)) { ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MojoPerSecond, writer); }
		if (obj.GoldPerSecond != default(float)) { ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.GoldPerSecond, writer); }
	}
	/// <summary>
	/// Merges the four fields; numbers 2 to 4 on the wire are skipped.
	/// </summary>
	private static PlayerUnitLevelRule Read(PlayerUnitLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (PlayerUnitLevelRule)BclHelpers.GetUninitializedObject(typeof(PlayerUnitLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.ActiveAbility = reader.ReadString(); continue;
			case 5: obj.Unsellable = reader.ReadBoolean(); continue;
			case 6: obj.MojoPerSecond = reader.ReadSingle(); continue;
			case 7: obj.GoldPerSecond = reader.ReadSingle(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a curve: name, lists of durations and breaks as ints, a list of wave flags, and four
	/// lists of frames on fields 5 to 8.
	/// </summary>
	private static void Write(PowerCurveRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(PowerCurveRule)) TypeModel.ThrowUnexpectedSubtype(typeof(PowerCurveRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		// Each int goes under its own header on field 2, even when 0, so list length and positions
		// survive the round trip.
		if (obj.Durations != null) foreach (int item in obj.Durations) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
		if (obj.Breaks != null) foreach (int item in obj.Breaks) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
		// Wave items are written even when false, one header each, so a list [true, false] keeps
		// its length of two.
		if (obj.Waves != null) foreach (bool item in obj.Waves) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(item, writer); }
		if (obj.NormalEnemyWeights != null) foreach (EnemyWeightRule item in obj.NormalEnemyWeights) WriteSubItem(5, item, writer, Write);
		if (obj.SpecialEnemyCounts != null) foreach (EnemyDistributionRule item in obj.SpecialEnemyCounts) WriteSubItem(6, item, writer, Write);
		if (obj.PowerLevelBudgets != null) foreach (PowerLevelBudgetRule item in obj.PowerLevelBudgets) WriteSubItem(7, item, writer, Write);
		if (obj.EnemiesForPowerLevels != null) foreach (EnemyPowerLevelRule item in obj.EnemiesForPowerLevels) WriteSubItem(8, item, writer, Write);
	}
	/// <summary>
	/// Merges the curve; all seven lists append in wire order.
	/// </summary>
	private static PowerCurveRule Read(PowerCurveRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (PowerCurveRule)BclHelpers.GetUninitializedObject(typeof(PowerCurveRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Durations = ReadList(obj.Durations, reader, r => r.ReadInt32()); continue;
			case 3: obj.Breaks = ReadList(obj.Breaks, reader, r => r.ReadInt32()); continue;
			// ReadBoolean turns each wave varint back into a flag, appended after any flags
			// already held.
			case 4: obj.Waves = ReadList(obj.Waves, reader, r => r.ReadBoolean()); continue;
			case 5: obj.NormalEnemyWeights = ReadList(obj.NormalEnemyWeights, reader, r => ReadSubItem((EnemyWeightRule)null, r, Read)); continue;
			case 6: obj.SpecialEnemyCounts = ReadList(obj.SpecialEnemyCounts, reader, r => ReadSubItem((EnemyDistributionRule)null, r, Read)); continue;
			case 7: obj.PowerLevelBudgets = ReadList(obj.PowerLevelBudgets, reader, r => ReadSubItem((PowerLevelBudgetRule)null, r, Read)); continue;
			case 8: obj.EnemiesForPowerLevels = ReadList(obj.EnemiesForPowerLevels, reader, r => ReadSubItem((EnemyPowerLevelRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the power level and a budget map keyed by budget type, each entry a frame that holds
	/// the key and a list of ints.
	/// </summary>
	private static void Write(PowerLevelBudgetRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(PowerLevelBudgetRule)) TypeModel.ThrowUnexpectedSubtype(typeof(PowerLevelBudgetRule), obj.GetType());
		if (obj.PowerLevel != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.PowerLevel, writer); }
		if (obj.Budgets != null) foreach (KeyValuePair<BudgetType, List<int>> item in obj.Budgets) WriteSubItem(2, item, writer, Write);
	}
	/// <summary>
	/// Merges the level and fills the budget map; an entry for a key already present replaces that
	/// key's list rather than joining the two.
	/// </summary>
	private static PowerLevelBudgetRule Read(PowerLevelBudgetRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (PowerLevelBudgetRule)BclHelpers.GetUninitializedObject(typeof(PowerLevelBudgetRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.PowerLevel = reader.ReadInt32(); continue;
			case 2: obj.Budgets = ReadMap(obj.Budgets ?? new Dictionary<BudgetType, List<int>>(), reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the limit and price ints on fields 1 and 2.
	/// </summary>
	private static void Write(PriceLimit obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(PriceLimit)) TypeModel.ThrowUnexpectedSubtype(typeof(PriceLimit), obj.GetType());
		if (obj.Limit != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Limit, writer); }
		if (obj.Price != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Price, writer); }
	}
	/// <summary>
	/// Merges both ints.
	/// </summary>
	private static PriceLimit Read(PriceLimit obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (PriceLimit)BclHelpers.GetUninitializedObject(typeof(PriceLimit)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Limit = reader.ReadInt32(); continue;
			case 2: obj.Price = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a projectile: name, a type enum with six wire values, speed and range floats,
	/// charges, a return flag, an effect list on field 7 and two targeting frames on fields 8 and
	/// 9.
	/// </summary>
	private static void Write(ProjectileRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ProjectileRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ProjectileRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Type != default(ProjectileType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Speed != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Speed, writer); }
		if (obj.Range != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Range, writer); }
		if (obj.Charges != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Charges, writer); }
		if (obj.Return) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Return, writer); }
		if (obj.Effects != null) foreach (ApplyEffectRule item in obj.Effects) WriteSubItem(7, item, writer, Write);
		if (obj.Targeting != null) WriteSubItem(8, obj.Targeting, writer, Write);
		if (obj.Retargeting != null) WriteSubItem(9, obj.Retargeting, writer, Write);
	}
	/// <summary>
	/// Merges the projectile; Targeting and Retargeting are separate frames read into their own
	/// held objects.
	/// </summary>
	private static ProjectileRule Read(ProjectileRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ProjectileRule)BclHelpers.GetUninitializedObject(typeof(ProjectileRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Type = Read(obj.Type, reader); continue;
			case 3: obj.Speed = reader.ReadSingle(); continue;
			case 4: obj.Range = reader.ReadSingle(); continue;
			case 5: obj.Charges = reader.ReadInt32(); continue;
			case 6: obj.Return = reader.ReadBoolean(); continue;
			case 7: obj.Effects = ReadList(obj.Effects, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			case 8: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 9: obj.Retargeting = ReadSubItem(obj.Retargeting, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the upgrade name, a level, and an upgrade id enum with forty wire values, 0 to 39.
	/// </summary>
	private static void Write(ProvidedUpgradeRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ProvidedUpgradeRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ProvidedUpgradeRule), obj.GetType());
		if (obj.UpgradeName != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradeName, writer); }
		if (obj.Level != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Level, writer); }
		if (obj.UpgradeId != default(UpgradeId)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); Write(obj.UpgradeId, writer); }
	}
	/// <summary>
	/// Merges the three fields; an id of 40 or more throws.
	/// </summary>
	private static ProvidedUpgradeRule Read(ProvidedUpgradeRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ProvidedUpgradeRule)BclHelpers.GetUninitializedObject(typeof(ProvidedUpgradeRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.UpgradeName = reader.ReadString(); continue;
			case 2: obj.Level = reader.ReadInt32(); continue;
			case 3: obj.UpgradeId = Read(obj.UpgradeId, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the name, starting mojo, mojo per second and a mojo-disabled flag on fields 1 to 4.
	/// </summary>
	private static void Write(ResourceRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(ResourceRule)) TypeModel.ThrowUnexpectedSubtype(typeof(ResourceRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.MojoAtLevelStart != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MojoAtLevelStart, writer); }
		if (obj.MojoPerSecond != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MojoPerSecond, writer); }
		if (obj.MojoDisabled) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.MojoDisabled, writer); }
	}
	/// <summary>
	/// Merges the four fields.
	/// </summary>
	private static ResourceRule Read(ResourceRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (ResourceRule)BclHelpers.GetUninitializedObject(typeof(ResourceRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.MojoAtLevelStart = reader.ReadInt32(); continue;
			case 3: obj.MojoPerSecond = reader.ReadSingle(); continue;
			case 4: obj.MojoDisabled = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the rule tables as string-keyed maps on fields 1 to 17 and 19 to 22, each entry a
	/// frame with the name on 1 and the rule on 2, plus GameRules as one frame on field 18.
	/// </summary>
	private static void Write(RulesExportHack obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(RulesExportHack)) TypeModel.ThrowUnexpectedSubtype(typeof(RulesExportHack), obj.GetType());
		// A rule inside a map entry sits two length prefixes deep: one for the entry and one for
		// the rule.
		if (obj.Achievements != null) foreach (KeyValuePair<string, AchievementRule> item in obj.Achievements) WriteSubItem(1, item, writer, Write);
		if (obj.Buffs != null) foreach (KeyValuePair<string, BuffRule> item in obj.Buffs) WriteSubItem(2, item, writer, Write);
		if (obj.Campaigns != null) foreach (KeyValuePair<string, CampaignRule> item in obj.Campaigns) WriteSubItem(3, item, writer, Write);
		if (obj.Buildings != null) foreach (KeyValuePair<string, BuildingRule> item in obj.Buildings) WriteSubItem(4, item, writer, Write);
		if (obj.Lanes != null) foreach (KeyValuePair<string, LaneRule> item in obj.Lanes) WriteSubItem(5, item, writer, Write);
		if (obj.Levels != null) foreach (KeyValuePair<string, LevelRule> item in obj.Levels) WriteSubItem(6, item, writer, Write);
		if (obj.LevelTemplates != null) foreach (KeyValuePair<string, LevelTemplateRule> item in obj.LevelTemplates) WriteSubItem(7, item, writer, Write);
		if (obj.Objectives != null) foreach (KeyValuePair<string, ObjectiveRule> item in obj.Objectives) WriteSubItem(8, item, writer, Write);
		if (obj.PowerCurves != null) foreach (KeyValuePair<string, PowerCurveRule> item in obj.PowerCurves) WriteSubItem(9, item, writer, Write);
		if (obj.Resources != null) foreach (KeyValuePair<string, ResourceRule> item in obj.Resources) WriteSubItem(10, item, writer, Write);
		if (obj.Spells != null) foreach (KeyValuePair<string, SpellRule> item in obj.Spells) WriteSubItem(11, item, writer, Write);
		if (obj.TileMaps != null) foreach (KeyValuePair<string, TileMapRule> item in obj.TileMaps) WriteSubItem(12, item, writer, Write);
		if (obj.Units != null) foreach (KeyValuePair<string, UnitRule> item in obj.Units) WriteSubItem(13, item, writer, Write);
		if (obj.Upgrades != null) foreach (KeyValuePair<string, UpgradeRule> item in obj.Upgrades) WriteSubItem(14, item, writer, Write);
		if (obj.Armies != null) foreach (KeyValuePair<string, ArmyRule> item in obj.Armies) WriteSubItem(15, item, writer, Write);
		if (obj.VillageEntities != null) foreach (KeyValuePair<string, VillageEntityRule> item in obj.VillageEntities) WriteSubItem(16, item, writer, Write);
		if (obj.Tutorials != null) foreach (KeyValuePair<string, TutorialRule> item in obj.Tutorials) WriteSubItem(17, item, writer, Write);
		// GameRules is a single frame placed between the maps, not a map entry.
		if (obj.GameRules != null) WriteSubItem(18, obj.GameRules, writer, Write);
		if (obj.Offers != null) foreach (KeyValuePair<string, OfferRule> item in obj.Offers) WriteSubItem(19, item, writer, Write);
		if (obj.TimedEvents != null) foreach (KeyValuePair<string, TimedEventRule> item in obj.TimedEvents) WriteSubItem(20, item, writer, Write);
		// RewardRules uses the same TimedEventRule entry writer as TimedEvents; only field 21
		// separates the two.
		if (obj.RewardRules != null) foreach (KeyValuePair<string, TimedEventRule> item in obj.RewardRules) WriteSubItem(21, item, writer, Write);
		if (obj.LevelBackgrounds != null) foreach (KeyValuePair<string, LevelBackgroundRule> item in obj.LevelBackgrounds) WriteSubItem(22, item, writer, Write);
	}
	/// <summary>
	/// Merges settings from fields 2 to 6 and 8 and skips numbers 1 and 7; the three single frames
	/// merge into the objects held, and the two maps fill in place.
	/// </summary>
	private static SettingsRule Read(SettingsRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (SettingsRule)BclHelpers.GetUninitializedObject(typeof(SettingsRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 2: obj.Battle = ReadSubItem(obj.Battle, reader, Read); continue;
			// Experience is keyed by ExperienceEventType, so an entry key of 3 or more throws.
			case 3: obj.Experience = ReadMap(obj.Experience ?? new Dictionary<ExperienceEventType, int>(), reader, Read); continue;
			// Starting currencies fill in place, with a currency sent twice keeping its later
			// amount.
			case 4: obj.StartingCurrencies = ReadMap(obj.StartingCurrencies ?? new Dictionary<Currency, int>(), reader, Read); continue;
			case 5: obj.TimeConversion = ReadSubItem(obj.TimeConversion, reader, Read); continue;
			case 6: obj.GoldConversion = ReadSubItem(obj.GoldConversion, reader, Read); continue;
			// RuleVersion is a plain int, and the last field 8 seen wins.
			case 8: obj.RuleVersion = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a name and four fixed32 offsets bounding x and y on fields 1 to 5.
	/// </summary>
	private static void Write(SpawnVikingRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(SpawnVikingRule)) TypeModel.ThrowUnexpectedSubtype(typeof(SpawnVikingRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.MinXOffset != default(float)) { ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MinXOffset, writer); }
		if (obj.MaxXOffset != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MaxXOffset, writer); }
		if (obj.MinYOffset != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MinYOffset, writer); }
		if (obj.MaxYOffset != default(float)) { ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MaxYOffset, writer); }
	}
	/// <summary>
	/// Merges the name and offsets.
	/// </summary>
	private static SpawnVikingRule Read(SpawnVikingRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (SpawnVikingRule)BclHelpers.GetUninitializedObject(typeof(SpawnVikingRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.MinXOffset = reader.ReadSingle(); continue;
			case 3: obj.MaxXOffset = reader.ReadSingle(); continue;
			case 4: obj.MinYOffset = reader.ReadSingle(); continue;
			case 5: obj.MaxYOffset = reader.ReadSingle(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a spell level: name, index, the effect list, targeting, gem and mojo costs, two
	/// recharge times as ints, the upgraded entity name, and upgrade and stat lists on fields 10
	/// and 11.
	/// </summary>
	private static void Write(SpellLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(SpellLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(SpellLevelRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Index != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Index, writer); }
		if (obj.Effects != null) foreach (ApplyEffectRule item in obj.Effects) WriteSubItem(3, item, writer, Write);
		if (obj.Targeting != null) WriteSubItem(4, obj.Targeting, writer, Write);
		if (obj.GemCost != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GemCost, writer); }
		if (obj.MojoCost != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MojoCost, writer); }
		if (obj.InitialRechargeTime != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.InitialRechargeTime, writer); }
		if (obj.RechargeTime != default(int)) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.RechargeTime, writer); }
		if (obj.UpgradedEntityName != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradedEntityName, writer); }
		if (obj.Upgrades != null) foreach (LevelUpgradeRule item in obj.Upgrades) WriteSubItem(10, item, writer, Write);
		if (obj.Stats != null) foreach (LevelStatRule item in obj.Stats) WriteSubItem(11, item, writer, Write);
	}
	/// <summary>
	/// Merges the level; effects, upgrades and stats append as new objects.
	/// </summary>
	private static SpellLevelRule Read(SpellLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (SpellLevelRule)BclHelpers.GetUninitializedObject(typeof(SpellLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Index = reader.ReadInt32(); continue;
			case 3: obj.Effects = ReadList(obj.Effects, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			case 4: obj.Targeting = ReadSubItem(obj.Targeting, reader, Read); continue;
			case 5: obj.GemCost = reader.ReadInt32(); continue;
			case 6: obj.MojoCost = reader.ReadInt32(); continue;
			case 7: obj.InitialRechargeTime = reader.ReadInt32(); continue;
			case 8: obj.RechargeTime = reader.ReadInt32(); continue;
			case 9: obj.UpgradedEntityName = reader.ReadString(); continue;
			case 10: obj.Upgrades = ReadList(obj.Upgrades, reader, r => ReadSubItem((LevelUpgradeRule)null, r, Read)); continue;
			case 11: obj.Stats = ReadList(obj.Stats, reader, r => ReadSubItem((LevelStatRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the spell name, icon, its level list on field 3, a name key, a selectable flag and a
	/// sort order.
	/// </summary>
	private static void Write(SpellRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(SpellRule)) TypeModel.ThrowUnexpectedSubtype(typeof(SpellRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.IconName != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.IconName, writer); }
		if (obj.Levels != null) foreach (SpellLevelRule item in obj.Levels) WriteSubItem(3, item, writer, Write);
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.Selectable) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Selectable, writer); }
		if (obj.SortOrder != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.SortOrder, writer); }
	}
	/// <summary>
	/// Merges the spell; levels append in wire order.
	/// </summary>
	private static SpellRule Read(SpellRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (SpellRule)BclHelpers.GetUninitializedObject(typeof(SpellRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.IconName = reader.ReadString(); continue;
			case 3: obj.Levels = ReadList(obj.Levels, reader, r => ReadSubItem((SpellLevelRule)null, r, Read)); continue;
			case 4: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 5: obj.Selectable = reader.ReadBoolean(); continue;
			case 6: obj.SortOrder = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// No members go out, so a SupplyCostRule is encoded as an empty body.
	/// </summary>
	private static void Write(SupplyCostRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(SupplyCostRule)) TypeModel.ThrowUnexpectedSubtype(typeof(SupplyCostRule), obj.GetType());
	}
	/// <summary>
	/// Any fields that arrive are skipped, and the result is the target unchanged or a new zeroed
	/// object.
	/// </summary>
	private static SupplyCostRule Read(SupplyCostRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (SupplyCostRule)BclHelpers.GetUninitializedObject(typeof(SupplyCostRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes targeting: mode, selection and side enums, category names, a float width and an int
	/// height, front and back ranges, a center enum, five flags on fields 10 to 14, a visual flags
	/// mask and an fx frame.
	/// </summary>
	private static void Write(TargetingRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TargetingRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TargetingRule), obj.GetType());
		if (obj.Mode != default(TargetingType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Mode, writer); }
		if (obj.Selection != default(TargetingSelectionType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Selection, writer); }
		if (obj.Side != default(UnitSideTargeting)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); Write(obj.Side, writer); }
		if (obj.Categories != null) foreach (string item in obj.Categories) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.Width != default(float)) { ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Width, writer); }
		// Height is written as an int varint, while Width is a fixed32 float.
		if (obj.Height != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Height, writer); }
		if (obj.FrontRange != default(float)) { ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.FrontRange, writer); }
		if (obj.BackRange != default(float)) { ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.BackRange, writer); }
		if (obj.CenterAt != default(RelativeTargetingType)) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); Write(obj.CenterAt, writer); }
		if (obj.RowLock) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.RowLock, writer); }
		if (obj.ColumnLock) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.ColumnLock, writer); }
		if (obj.GroundTarget) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.GroundTarget, writer); }
		if (obj.CheckReserved) { ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.CheckReserved, writer); }
		if (obj.SkipPreviousTargets) { ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.SkipPreviousTargets, writer); }
		// The visual flags pass as a raw int, so combined bits go out as one number.
		if (obj.VisualFlags != default(TargetingFlag)) { ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer); Write(obj.VisualFlags, writer); }
		if (obj.Fx != null) WriteSubItem(16, obj.Fx, writer, Write);
	}
	/// <summary>
	/// Merges targeting; Mode allows 0 to 8, Selection 0 to 13 and Side 0 to 2, other numbers
	/// throw, and categories append.
	/// </summary>
	private static TargetingRule Read(TargetingRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TargetingRule)BclHelpers.GetUninitializedObject(typeof(TargetingRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Mode = Read(obj.Mode, reader); continue;
			case 2: obj.Selection = Read(obj.Selection, reader); continue;
			case 3: obj.Side = Read(obj.Side, reader); continue;
			case 4: obj.Categories = ReadList(obj.Categories, reader, r => r.ReadString()); continue;
			case 5: obj.Width = reader.ReadSingle(); continue;
			case 6: obj.Height = reader.ReadInt32(); continue;
			case 7: obj.FrontRange = reader.ReadSingle(); continue;
			case 8: obj.BackRange = reader.ReadSingle(); continue;
			case 9: obj.CenterAt = Read(obj.CenterAt, reader); continue;
			case 10: obj.RowLock = reader.ReadBoolean(); continue;
			case 11: obj.ColumnLock = reader.ReadBoolean(); continue;
			case 12: obj.GroundTarget = reader.ReadBoolean(); continue;
			case 13: obj.CheckReserved = reader.ReadBoolean(); continue;
			case 14: obj.SkipPreviousTargets = reader.ReadBoolean(); continue;
			case 15: obj.VisualFlags = Read(obj.VisualFlags, reader); continue;
			case 16: obj.Fx = ReadSubItem(obj.Fx, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the map name and its unit setups, one frame each on field 2.
	/// </summary>
	private static void Write(TileMapRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TileMapRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TileMapRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Units != null) foreach (UnitSetupRule item in obj.Units) WriteSubItem(2, item, writer, Write);
	}
	/// <summary>
	/// Merges the name and appends unit setups as new objects.
	/// </summary>
	private static TileMapRule Read(TileMapRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TileMapRule)BclHelpers.GetUninitializedObject(typeof(TileMapRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Units = ReadList(obj.Units, reader, r => ReadSubItem((UnitSetupRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes three flags on fields 1 to 3, so a tile with all three false is an empty frame.
	/// </summary>
	private static void Write(TileRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TileRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TileRule), obj.GetType());
		if (obj.ReserveGrid) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.ReserveGrid, writer); }
		if (obj.BlockVikings) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.BlockVikings, writer); }
		if (obj.BlockFlatProjectileTargeting) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.BlockFlatProjectileTargeting, writer); }
	}
	/// <summary>
	/// Merges the flags; an empty frame changes nothing.
	/// </summary>
	private static TileRule Read(TileRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TileRule)BclHelpers.GetUninitializedObject(typeof(TileRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.ReserveGrid = reader.ReadBoolean(); continue;
			case 2: obj.BlockVikings = reader.ReadBoolean(); continue;
			case 3: obj.BlockFlatProjectileTargeting = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes four gem rates, per minute, hour, day and week, on fields 1 to 4.
	/// </summary>
	private static void Write(TimeConversionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TimeConversionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TimeConversionRule), obj.GetType());
		if (obj.GemsPerMinute != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GemsPerMinute, writer); }
		if (obj.GemsPerHour != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GemsPerHour, writer); }
		if (obj.GemsPerDay != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GemsPerDay, writer); }
		if (obj.GemsPerWeek != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GemsPerWeek, writer); }
	}
	/// <summary>
	/// Merges the four rates.
	/// </summary>
	private static TimeConversionRule Read(TimeConversionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TimeConversionRule)BclHelpers.GetUninitializedObject(typeof(TimeConversionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.GemsPerMinute = reader.ReadInt32(); continue;
			case 2: obj.GemsPerHour = reader.ReadInt32(); continue;
			case 3: obj.GemsPerDay = reader.ReadInt32(); continue;
			case 4: obj.GemsPerWeek = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the event name, its type (0 to 3), weekly and yearly window lists on fields 3 and 4,
	/// and two day thresholds.
	/// </summary>
	private static void Write(TimedEventRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TimedEventRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TimedEventRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Type != default(TimedEventType)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Weekly != null) foreach (WeeklyEventRule item in obj.Weekly) WriteSubItem(3, item, writer, Write);
		if (obj.Yearly != null) foreach (YearlyEventRule item in obj.Yearly) WriteSubItem(4, item, writer, Write);
		if (obj.DaysSinceAccountCreation != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.DaysSinceAccountCreation, writer); }
		if (obj.DaysSinceLastPremiumPurchase != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.DaysSinceLastPremiumPurchase, writer); }
	}
	/// <summary>
	/// Merges the event; weekly and yearly windows append as new objects.
	/// </summary>
	private static TimedEventRule Read(TimedEventRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TimedEventRule)BclHelpers.GetUninitializedObject(typeof(TimedEventRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Type = Read(obj.Type, reader); continue;
			case 3: obj.Weekly = ReadList(obj.Weekly, reader, r => ReadSubItem((WeeklyEventRule)null, r, Read)); continue;
			case 4: obj.Yearly = ReadList(obj.Yearly, reader, r => ReadSubItem((YearlyEventRule)null, r, Read)); continue;
			case 5: obj.DaysSinceAccountCreation = reader.ReadInt32(); continue;
			case 6: obj.DaysSinceLastPremiumPurchase = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// The type has no members, so nothing follows the exact-type check.
	/// </summary>
	private static void Write(TimedOfferEventRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TimedOfferEventRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TimedOfferEventRule), obj.GetType());
	}
	/// <summary>
	/// Skips whatever arrives and returns the target or a new zeroed object.
	/// </summary>
	private static TimedOfferEventRule Read(TimedOfferEventRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TimedOfferEventRule)BclHelpers.GetUninitializedObject(typeof(TimedOfferEventRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the category name on field 1.
	/// </summary>
	private static void Write(TriggerConditionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TriggerConditionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TriggerConditionRule), obj.GetType());
		if (obj.Category != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Category, writer); }
	}
	/// <summary>
	/// Reads the category; the last one seen wins.
	/// </summary>
	private static TriggerConditionRule Read(TriggerConditionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TriggerConditionRule)BclHelpers.GetUninitializedObject(typeof(TriggerConditionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Category = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the trigger type (0 to 3), a conditions frame and the effect list on field 3.
	/// </summary>
	private static void Write(TriggerRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TriggerRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TriggerRule), obj.GetType());
		if (obj.Type != default(UnitEffectTriggerType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Conditions != null) WriteSubItem(2, obj.Conditions, writer, Write);
		if (obj.Effects != null) foreach (ApplyEffectRule item in obj.Effects) WriteSubItem(3, item, writer, Write);
	}
	/// <summary>
	/// Merges the trigger; Conditions merges into the held object, and effects append.
	/// </summary>
	private static TriggerRule Read(TriggerRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TriggerRule)BclHelpers.GetUninitializedObject(typeof(TriggerRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Type = Read(obj.Type, reader); continue;
			case 2: obj.Conditions = ReadSubItem(obj.Conditions, reader, Read); continue;
			case 3: obj.Effects = ReadList(obj.Effects, reader, r => ReadSubItem((ApplyEffectRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes four animation names on fields 1 to 4 and the preview list on field 5, the same
	/// numbers the type declares in its ProtoMember attributes.
	/// </summary>
	private static void Write(UnitAnimationRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UnitAnimationRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UnitAnimationRule), obj.GetType());
		if (obj.Idle != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Idle, writer); }
		if (obj.ReadyIdle != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.ReadyIdle, writer); }
		if (obj.Spawn != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.Spawn, writer); }
		if (obj.Death != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.Death, writer); }
		if (obj.PreviewAnimations != null) foreach (string item in obj.PreviewAnimations) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
	}
	/// <summary>
	/// Merges the names and appends previews to the list held.
	/// </summary>
	private static UnitAnimationRule Read(UnitAnimationRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UnitAnimationRule)BclHelpers.GetUninitializedObject(typeof(UnitAnimationRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Idle = reader.ReadString(); continue;
			case 2: obj.ReadyIdle = reader.ReadString(); continue;
			case 3: obj.Spawn = reader.ReadString(); continue;
			case 4: obj.Death = reader.ReadString(); continue;
			case 5: obj.PreviewAnimations = ReadList(obj.PreviewAnimations, reader, r => r.ReadString()); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a unit level on numbers from 1 to 37: name, index, enemy and player frames, health,
	/// speed, regeneration, leech, ability and AI maps keyed by name, bonuses, immunities,
	/// lifetime, recharge, costs, damage, and upgrade, stat and trigger lists. Numbers 9, 16 to 18,
	/// 20 to 22, 27 and 33 are never written.
	/// </summary>
	private static void Write(UnitLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UnitLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UnitLevelRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Index != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Index, writer); }
		if (obj.Enemy != null) WriteSubItem(3, obj.Enemy, writer, Write);
		if (obj.Player != null) WriteSubItem(4, obj.Player, writer, Write);
		if (obj.Health != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Health, writer); }
		if (obj.Speed != default(float)) { ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Speed, writer); }
		if (obj.RegenerationDelay != default(float)) { ProtoWriter.WriteFieldHeader(7, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.RegenerationDelay, writer); }
		if (obj.RegenerationHealthPerSecond != default(int)) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.RegenerationHealthPerSecond, writer); }
		if (obj.HealthLeech != default(int)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.HealthLeech, writer); }
		if (obj.HealthLeechFactor != default(float)) { ProtoWriter.WriteFieldHeader(11, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.HealthLeechFactor, writer); }
		// Abilities is a name-to-AbilityRule map, and each entry frame nests the ability's own
		// frame under field 2 of the entry.
		if (obj.Abilities != null) foreach (KeyValuePair<string, AbilityRule> item in obj.Abilities) WriteSubItem(12, item, writer, Write);
		if (obj.AttackSpeedBonus != default(float)) { ProtoWriter.WriteFieldHeader(13, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.AttackSpeedBonus, writer); }
		if (obj.MoveSpeedBonus != default(float)) { ProtoWriter.WriteFieldHeader(14, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MoveSpeedBonus, writer); }
		if (obj.DamageBonus != default(float)) { ProtoWriter.WriteFieldHeader(15, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.DamageBonus, writer); }
		if (obj.ReflectMeleeDamage != default(int)) { ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ReflectMeleeDamage, writer); }
		if (obj.BuffImmunities != null) foreach (string item in obj.BuffImmunities) { ProtoWriter.WriteFieldHeader(23, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.Lifetime != default(float)) { ProtoWriter.WriteFieldHeader(24, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Lifetime, writer); }
		if (obj.MinimumHealth != default(float)) { ProtoWriter.WriteFieldHeader(25, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.MinimumHealth, writer); }
		if (obj.LeapHeight != default(float)) { ProtoWriter.WriteFieldHeader(26, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.LeapHeight, writer); }
		// AI is a second name-keyed map on field 28, written the same way with AIRule values.
		if (obj.AI != null) foreach (KeyValuePair<string, AIRule> item in obj.AI) WriteSubItem(28, item, writer, Write);
		if (obj.CriticalChance != default(float)) { ProtoWriter.WriteFieldHeader(29, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.CriticalChance, writer); }
		if (obj.InitialRechargeTime != default(int)) { ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.InitialRechargeTime, writer); }
		if (obj.RechargeTime != default(int)) { ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.RechargeTime, writer); }
		if (obj.MojoCost != default(int)) { ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MojoCost, writer); }
		if (obj.Damage != default(int)) { ProtoWriter.WriteFieldHeader(34, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Damage, writer); }
		if (obj.Upgrades != null) foreach (LevelUpgradeRule item in obj.Upgrades) WriteSubItem(35, item, writer, Write);
		if (obj.Stats != null) foreach (LevelStatRule item in obj.Stats) WriteSubItem(36, item, writer, Write);
		if (obj.Triggers != null) foreach (TriggerRule item in obj.Triggers) WriteSubItem(37, item, writer, Write);
	}
	/// <summary>
	/// Merges the unit level; the maps fill in place with the later entry winning per name, lists
	/// append, and numbers not listed fall to SkipField.
	/// </summary>
	private static UnitLevelRule Read(UnitLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UnitLevelRule)BclHelpers.GetUninitializedObject(typeof(UnitLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Index = reader.ReadInt32(); continue;
			// Enemy and Player merge into the objects held, so a level read twice keeps one Enemy
			// object updated by both reads.
			case 3: obj.Enemy = ReadSubItem(obj.Enemy, reader, Read); continue;
			case 4: obj.Player = ReadSubItem(obj.Player, reader, Read); continue;
			case 5: obj.Health = reader.ReadInt32(); continue;
			case 6: obj.Speed = reader.ReadSingle(); continue;
			case 7: obj.RegenerationDelay = reader.ReadSingle(); continue;
			case 8: obj.RegenerationHealthPerSecond = reader.ReadInt32(); continue;
			case 10: obj.HealthLeech = reader.ReadInt32(); continue;
			case 11: obj.HealthLeechFactor = reader.ReadSingle(); continue;
			// Each ability entry's rule is read from null, so an ability already in the map under
			// that name is replaced, not merged.
			case 12: obj.Abilities = ReadMap(obj.Abilities ?? new Dictionary<string, AbilityRule>(), reader, Read); continue;
			case 13: obj.AttackSpeedBonus = reader.ReadSingle(); continue;
			case 14: obj.MoveSpeedBonus = reader.ReadSingle(); continue;
			case 15: obj.DamageBonus = reader.ReadSingle(); continue;
			case 19: obj.ReflectMeleeDamage = reader.ReadInt32(); continue;
			case 23: obj.BuffImmunities = ReadList(obj.BuffImmunities, reader, r => r.ReadString()); continue;
			case 24: obj.Lifetime = reader.ReadSingle(); continue;
			case 25: obj.MinimumHealth = reader.ReadSingle(); continue;
			case 26: obj.LeapHeight = reader.ReadSingle(); continue;
			case 28: obj.AI = ReadMap(obj.AI ?? new Dictionary<string, AIRule>(), reader, Read); continue;
			case 29: obj.CriticalChance = reader.ReadSingle(); continue;
			case 30: obj.InitialRechargeTime = reader.ReadInt32(); continue;
			case 31: obj.RechargeTime = reader.ReadInt32(); continue;
			case 32: obj.MojoCost = reader.ReadInt32(); continue;
			case 34: obj.Damage = reader.ReadInt32(); continue;
			case 35: obj.Upgrades = ReadList(obj.Upgrades, reader, r => ReadSubItem((LevelUpgradeRule)null, r, Read)); continue;
			case 36: obj.Stats = ReadList(obj.Stats, reader, r => ReadSubItem((LevelStatRule)null, r, Read)); continue;
			case 37: obj.Triggers = ReadList(obj.Triggers, reader, r => ReadSubItem((TriggerRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a unit on numbers from 1 to 35: name, icon, levels, prefab, side, sort order, class
	/// as a raw int, size floats, categories, an impact sound tag, a renderer map of strings,
	/// animations, a name key, a spawn offset, sounds, tile, a selectable flag, textures, an
	/// attached unit, an immovable flag and an AI name.
	/// </summary>
	private static void Write(UnitRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UnitRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UnitRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.IconName != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.IconName, writer); }
		if (obj.Levels != null) foreach (UnitLevelRule item in obj.Levels) WriteSubItem(3, item, writer, Write);
		if (obj.Prefab != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.Prefab, writer); }
		// UnitSide allows 0 to 2, and 0 is skipped.
		if (obj.Side != default(UnitSide)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); Write(obj.Side, writer); }
		if (obj.SortOrder != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.SortOrder, writer); }
		if (obj.Class != default(UnitClass)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); Write(obj.Class, writer); }
		if (obj.Width != default(float)) { ProtoWriter.WriteFieldHeader(8, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Width, writer); }
		if (obj.Height != default(float)) { ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Height, writer); }
		if (obj.Categories != null) foreach (string item in obj.Categories) { ProtoWriter.WriteFieldHeader(10, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
		if (obj.ImpactSoundTag != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); ProtoWriter.WriteString(obj.ImpactSoundTag, writer); }
		// Each renderer entry writes its key and value strings and leaves out either one when
		// null.
		if (obj.Renderers != null) foreach (KeyValuePair<string, string> item in obj.Renderers) WriteSubItem(17, item, writer, Write);
		// Animations goes out as one frame on field 20, left out when null.
		if (obj.Animations != null) WriteSubItem(20, obj.Animations, writer, Write);
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(21, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.VikingSpawnXOffset != default(float)) { ProtoWriter.WriteFieldHeader(22, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.VikingSpawnXOffset, writer); }
		if (obj.Sounds != null) WriteSubItem(27, obj.Sounds, writer, Write);
		if (obj.Tile != null) WriteSubItem(29, obj.Tile, writer, Write);
		if (obj.Selectable) { ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Selectable, writer); }
		// Textures are frames on field 32, one per element in list order.
		if (obj.Textures != null) foreach (UnitTexture item in obj.Textures) WriteSubItem(32, item, writer, Write);
		if (obj.AttachedUnit != null) WriteSubItem(33, obj.AttachedUnit, writer, Write);
		if (obj.Immovable) { ProtoWriter.WriteFieldHeader(34, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Immovable, writer); }
		if (obj.AI != null) { ProtoWriter.WriteFieldHeader(35, WireType.String, writer); ProtoWriter.WriteString(obj.AI, writer); }
	}
	/// <summary>
	/// Merges the unit; levels and textures append as new objects, Renderers fills in place, and
	/// the single frames merge into the objects held.
	/// </summary>
	private static UnitRule Read(UnitRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UnitRule)BclHelpers.GetUninitializedObject(typeof(UnitRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.IconName = reader.ReadString(); continue;
			case 3: obj.Levels = ReadList(obj.Levels, reader, r => ReadSubItem((UnitLevelRule)null, r, Read)); continue;
			case 4: obj.Prefab = reader.ReadString(); continue;
			case 5: obj.Side = Read(obj.Side, reader); continue;
			case 6: obj.SortOrder = reader.ReadInt32(); continue;
			// The class reader takes any int, so combined bits survive unchanged.
			case 7: obj.Class = Read(obj.Class, reader); continue;
			case 8: obj.Width = reader.ReadSingle(); continue;
			case 9: obj.Height = reader.ReadSingle(); continue;
			case 10: obj.Categories = ReadList(obj.Categories, reader, r => r.ReadString()); continue;
			case 14: obj.ImpactSoundTag = reader.ReadString(); continue;
			case 17: obj.Renderers = ReadMap(obj.Renderers ?? new Dictionary<string, string>(), reader, Read); continue;
			case 20: obj.Animations = ReadSubItem(obj.Animations, reader, Read); continue;
			case 21: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 22: obj.VikingSpawnXOffset = reader.ReadSingle(); continue;
			case 27: obj.Sounds = ReadSubItem(obj.Sounds, reader, Read); continue;
			case 29: obj.Tile = ReadSubItem(obj.Tile, reader, Read); continue;
			case 31: obj.Selectable = reader.ReadBoolean(); continue;
			case 32: obj.Textures = ReadList(obj.Textures, reader, r => ReadSubItem((UnitTexture)null, r, Read)); continue;
			case 33: obj.AttachedUnit = ReadSubItem(obj.AttachedUnit, reader, Read); continue;
			case 34: obj.Immovable = reader.ReadBoolean(); continue;
			case 35: obj.AI = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a unit placement: unit name, level, count, the corner coordinates X0, Y0, X1 and Y1,
	/// an align flag and a health percent.
	/// </summary>
	private static void Write(UnitSetupRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UnitSetupRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UnitSetupRule), obj.GetType());
		if (obj.Unit != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Unit, writer); }
		if (obj.Level != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Level, writer); }
		if (obj.Count != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Count, writer); }
		if (obj.X0 != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.X0, writer); }
		if (obj.Y0 != default(int)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Y0, writer); }
		if (obj.X1 != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.X1, writer); }
		if (obj.Y1 != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Y1, writer); }
		if (obj.AlignToGrid) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.AlignToGrid, writer); }
		if (obj.HealthPercent != default(float)) { ProtoWriter.WriteFieldHeader(9, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.HealthPercent, writer); }
	}
	/// <summary>
	/// Merges the placement; a corner at 0 is absent from the wire and reads back as 0 only on a
	/// fresh object.
	/// </summary>
	private static UnitSetupRule Read(UnitSetupRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UnitSetupRule)BclHelpers.GetUninitializedObject(typeof(UnitSetupRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Unit = reader.ReadString(); continue;
			case 2: obj.Level = reader.ReadInt32(); continue;
			case 3: obj.Count = reader.ReadInt32(); continue;
			case 4: obj.X0 = reader.ReadInt32(); continue;
			case 5: obj.Y0 = reader.ReadInt32(); continue;
			case 6: obj.X1 = reader.ReadInt32(); continue;
			case 7: obj.Y1 = reader.ReadInt32(); continue;
			case 8: obj.AlignToGrid = reader.ReadBoolean(); continue;
			case 9: obj.HealthPercent = reader.ReadSingle(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a name and four sound names on fields 1 to 5.
	/// </summary>
	private static void Write(UnitSoundRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UnitSoundRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UnitSoundRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Spawn != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Spawn, writer); }
		if (obj.Death != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.Death, writer); }
		if (obj.Celebrate != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.Celebrate, writer); }
		if (obj.Select != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.Select, writer); }
	}
	/// <summary>
	/// Merges the five strings.
	/// </summary>
	private static UnitSoundRule Read(UnitSoundRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UnitSoundRule)BclHelpers.GetUninitializedObject(typeof(UnitSoundRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Spawn = reader.ReadString(); continue;
			case 3: obj.Death = reader.ReadString(); continue;
			case 4: obj.Celebrate = reader.ReadString(); continue;
			case 5: obj.Select = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a health threshold, a tag, and offset and scale floats on fields 1 to 6. A scale of 0
	/// is not written, so a merged object keeps its earlier scale.
	/// </summary>
	private static void Write(UnitTexture obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UnitTexture)) TypeModel.ThrowUnexpectedSubtype(typeof(UnitTexture), obj.GetType());
		if (obj.Health != default(float)) { ProtoWriter.WriteFieldHeader(1, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Health, writer); }
		if (obj.Tag != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Tag, writer); }
		if (obj.XOffset != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.XOffset, writer); }
		if (obj.YOffset != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.YOffset, writer); }
		if (obj.XScale != default(float)) { ProtoWriter.WriteFieldHeader(5, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.XScale, writer); }
		if (obj.YScale != default(float)) { ProtoWriter.WriteFieldHeader(6, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.YScale, writer); }
	}
	/// <summary>
	/// Merges the texture; each float comes back bit for bit.
	/// </summary>
	private static UnitTexture Read(UnitTexture obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UnitTexture)BclHelpers.GetUninitializedObject(typeof(UnitTexture)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Health = reader.ReadSingle(); continue;
			case 2: obj.Tag = reader.ReadString(); continue;
			case 3: obj.XOffset = reader.ReadSingle(); continue;
			case 4: obj.YOffset = reader.ReadSingle(); continue;
			case 5: obj.XScale = reader.ReadSingle(); continue;
			case 6: obj.YScale = reader.ReadSingle(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an upgrade level: gold and gem costs, time, a free-speedup flag, a required upgrade
	/// and level, a provided-upgrade map on field 7, name, index on field 9 and auto upgrades on
	/// field 11; field 10 is not used.
	/// </summary>
	private static void Write(UpgradeLevelRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UpgradeLevelRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeLevelRule), obj.GetType());
		if (obj.GoldCost != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GoldCost, writer); }
		if (obj.GemCost != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.GemCost, writer); }
		if (obj.UpgradeTime != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.UpgradeTime, writer); }
		if (obj.FreeSpeedup) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.FreeSpeedup, writer); }
		if (obj.RequiresUpgrade != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.RequiresUpgrade, writer); }
		if (obj.RequiresLevel != default(int)) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.RequiresLevel, writer); }
		// Each provided upgrade writes its name and level, and a level of 0 is still written
		// inside the entry.
		if (obj.ProvidesUpgrades != null) foreach (KeyValuePair<string, int> item in obj.ProvidesUpgrades) WriteSubItem(7, item, writer, Write);
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Index != default(int)) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Index, writer); }
		if (obj.ProvidesAutoUpgrades != null) foreach (ProvidedUpgradeRule item in obj.ProvidesAutoUpgrades) WriteSubItem(11, item, writer, Write);
	}
	/// <summary>
	/// Merges the level; field 10 is skipped, ProvidesUpgrades fills in place and auto upgrades
	/// append.
	/// </summary>
	private static UpgradeLevelRule Read(UpgradeLevelRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UpgradeLevelRule)BclHelpers.GetUninitializedObject(typeof(UpgradeLevelRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.GoldCost = reader.ReadInt32(); continue;
			case 2: obj.GemCost = reader.ReadInt32(); continue;
			case 3: obj.UpgradeTime = reader.ReadInt32(); continue;
			case 4: obj.FreeSpeedup = reader.ReadBoolean(); continue;
			case 5: obj.RequiresUpgrade = reader.ReadString(); continue;
			case 6: obj.RequiresLevel = reader.ReadInt32(); continue;
			case 7: obj.ProvidesUpgrades = ReadMap(obj.ProvidesUpgrades ?? new Dictionary<string, int>(), reader, Read); continue;
			case 8: obj.Name = reader.ReadString(); continue;
			case 9: obj.Index = reader.ReadInt32(); continue;
			case 11: obj.ProvidesAutoUpgrades = ReadList(obj.ProvidesAutoUpgrades, reader, r => ReadSubItem((ProvidedUpgradeRule)null, r, Read)); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an upgrade: name, level list, starting level, type as a raw int, entity name, name
	/// key, an auto-level flag, a description key, an id enum on field 10, an int id on field 11
	/// and a coming-soon flag; field 9 is not used.
	/// </summary>
	private static void Write(UpgradeRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UpgradeRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Levels != null) foreach (UpgradeLevelRule item in obj.Levels) WriteSubItem(2, item, writer, Write);
		if (obj.StartingLevel != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.StartingLevel, writer); }
		if (obj.Type != default(UpgradeType)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.UpgradedEntityName != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradedEntityName, writer); }
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.AutoLevel) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.AutoLevel, writer); }
		if (obj.DescLocalizationKey != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); ProtoWriter.WriteString(obj.DescLocalizationKey, writer); }
		// UpgradeId allows 0 to 39, and the default 0 is left out.
		if (obj.UpgradeId != default(UpgradeId)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); Write(obj.UpgradeId, writer); }
		if (obj.Id != default(int)) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Id, writer); }
		if (obj.ComingSoon) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.ComingSoon, writer); }
	}
	/// <summary>
	/// Merges the upgrade; number 9 and any others not listed are skipped.
	/// </summary>
	private static UpgradeRule Read(UpgradeRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UpgradeRule)BclHelpers.GetUninitializedObject(typeof(UpgradeRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			// Levels append as new objects, so reading twice into one upgrade doubles its level
			// list.
			case 2: obj.Levels = ReadList(obj.Levels, reader, r => ReadSubItem((UpgradeLevelRule)null, r, Read)); continue;
			case 3: obj.StartingLevel = reader.ReadInt32(); continue;
			case 4: obj.Type = Read(obj.Type, reader); continue;
			case 5: obj.UpgradedEntityName = reader.ReadString(); continue;
			case 6: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 7: obj.AutoLevel = reader.ReadBoolean(); continue;
			case 8: obj.DescLocalizationKey = reader.ReadString(); continue;
			case 10: obj.UpgradeId = Read(obj.UpgradeId, reader); continue;
			case 11: obj.Id = reader.ReadInt32(); continue;
			case 12: obj.ComingSoon = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the upgrade name and level on fields 1 and 2.
	/// </summary>
	private static void Write(UpgradeUnlockRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UpgradeUnlockRule)) TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeUnlockRule), obj.GetType());
		if (obj.UpgradeName != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradeName, writer); }
		if (obj.Level != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Level, writer); }
	}
	/// <summary>
	/// Merges both fields.
	/// </summary>
	private static UpgradeUnlockRule Read(UpgradeUnlockRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UpgradeUnlockRule)BclHelpers.GetUninitializedObject(typeof(UpgradeUnlockRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.UpgradeName = reader.ReadString(); continue;
			case 2: obj.Level = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the old and new values as fixed32 floats on fields 3 and 4; fields 1 and 2 are not
	/// used.
	/// </summary>
	private static void Write(UpgradeValue obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(UpgradeValue)) TypeModel.ThrowUnexpectedSubtype(typeof(UpgradeValue), obj.GetType());
		if (obj.OldValue != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.OldValue, writer); }
		if (obj.Value != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Value, writer); }
	}
	/// <summary>
	/// Merges the two floats; numbers 1, 2 and any others are skipped.
	/// </summary>
	private static UpgradeValue Read(UpgradeValue obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (UpgradeValue)BclHelpers.GetUninitializedObject(typeof(UpgradeValue)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 3: obj.OldValue = reader.ReadSingle(); continue;
			case 4: obj.Value = reader.ReadSingle(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the first and last day of the week, a week count and a week number as ints on fields
	/// 1 to 4.
	/// </summary>
	private static void Write(WeeklyEventRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(WeeklyEventRule)) TypeModel.ThrowUnexpectedSubtype(typeof(WeeklyEventRule), obj.GetType());
		if (obj.FromDayOfWeek != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.FromDayOfWeek, writer); }
		if (obj.ToDayOfWeek != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ToDayOfWeek, writer); }
		if (obj.Weeks != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Weeks, writer); }
		if (obj.WeekNumber != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.WeekNumber, writer); }
	}
	/// <summary>
	/// Merges the four ints as they come, with no range check on the days.
	/// </summary>
	private static WeeklyEventRule Read(WeeklyEventRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (WeeklyEventRule)BclHelpers.GetUninitializedObject(typeof(WeeklyEventRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.FromDayOfWeek = reader.ReadInt32(); continue;
			case 2: obj.ToDayOfWeek = reader.ReadInt32(); continue;
			case 3: obj.Weeks = reader.ReadInt32(); continue;
			case 4: obj.WeekNumber = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the start month and day and the end month and day on fields 1 to 4.
	/// </summary>
	private static void Write(YearlyEventRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(YearlyEventRule)) TypeModel.ThrowUnexpectedSubtype(typeof(YearlyEventRule), obj.GetType());
		if (obj.FromMonth != default(int)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.FromMonth, writer); }
		if (obj.FromDay != default(int)) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.FromDay, writer); }
		if (obj.ToMonth != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ToMonth, writer); }
		if (obj.ToDay != default(int)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ToDay, writer); }
	}
	/// <summary>
	/// Merges the four ints with no range check, so a month of 13 reads back as 13.
	/// </summary>
	private static YearlyEventRule Read(YearlyEventRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (YearlyEventRule)BclHelpers.GetUninitializedObject(typeof(YearlyEventRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.FromMonth = reader.ReadInt32(); continue;
			case 2: obj.FromDay = reader.ReadInt32(); continue;
			case 3: obj.ToMonth = reader.ReadInt32(); continue;
			case 4: obj.ToDay = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the offer name on field 1 and five more members on fields 16 to 20; numbers 2 to 15
	/// are not used.
	/// </summary>
	private static void Write(OfferRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(OfferRule)) TypeModel.ThrowUnexpectedSubtype(typeof(OfferRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.IconName != null) { ProtoWriter.WriteFieldHeader(16, WireType.String, writer); ProtoWriter.WriteString(obj.IconName, writer); }
		if (obj.LeftFlavorKey != null) { ProtoWriter.WriteFieldHeader(17, WireType.String, writer); ProtoWriter.WriteString(obj.LeftFlavorKey, writer); }
		if (obj.RightFlavorKey != null) { ProtoWriter.WriteFieldHeader(18, WireType.String, writer); ProtoWriter.WriteString(obj.RightFlavorKey, writer); }
		if (obj.ProductId != null) { ProtoWriter.WriteFieldHeader(19, WireType.String, writer); ProtoWriter.WriteString(obj.ProductId, writer); }
		if (obj.SortOrder != default(int)) { ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.SortOrder, writer); }
	}
	/// <summary>
	/// Merges the offer; numbers 2 to 15 are skipped.
	/// </summary>
	private static OfferRule Read(OfferRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (OfferRule)BclHelpers.GetUninitializedObject(typeof(OfferRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 16: obj.IconName = reader.ReadString(); continue;
			case 17: obj.LeftFlavorKey = reader.ReadString(); continue;
			case 18: obj.RightFlavorKey = reader.ReadString(); continue;
			case 19: obj.ProductId = reader.ReadString(); continue;
			case 20: obj.SortOrder = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an id, a name, a connected flag and a long bonus time on fields 1 to 4.
	/// </summary>
	private static void Write(SocialData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(SocialData)) TypeModel.ThrowUnexpectedSubtype(typeof(SocialData), obj.GetType());
		if (obj.Id != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Id, writer); }
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Connected) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Connected, writer); }
		// The long goes out through WriteInt64 as a varint, so any value from long.MinValue to
		// long.MaxValue fits.
		if (obj.BonusGainedTime != default(long)) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.BonusGainedTime, writer); }
	}
	/// <summary>
	/// Merges the four fields; ReadInt64 returns the full long.
	/// </summary>
	private static SocialData Read(SocialData obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (SocialData)BclHelpers.GetUninitializedObject(typeof(SocialData)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Id = reader.ReadString(); continue;
			case 2: obj.Name = reader.ReadString(); continue;
			case 3: obj.Connected = reader.ReadBoolean(); continue;
			case 4: obj.BonusGainedTime = reader.ReadInt64(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes the completion time map as entry frames on field 1, each with a name and a time that
	/// also carries its Kind.
	/// </summary>
	private static void Write(TutorialData obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TutorialData)) TypeModel.ThrowUnexpectedSubtype(typeof(TutorialData), obj.GetType());
		if (obj.LastCompletedUtcTimes != null) foreach (KeyValuePair<string, DateTime> item in obj.LastCompletedUtcTimes) WriteSubItem(1, item, writer, Write);
	}
	/// <summary>
	/// Fills LastCompletedUtcTimes in place, and a name sent twice keeps the later time.
	/// </summary>
	private static TutorialData Read(TutorialData obj, ProtoReader reader) {
		// Unlike the other readers, a null target is created with the constructor, so whatever
		// TutorialData's constructor sets is in place before the fields merge.
		if (obj == null) ProtoReader.NoteObject(obj = new TutorialData(), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.LastCompletedUtcTimes = ReadMap(obj.LastCompletedUtcTimes ?? new Dictionary<string, DateTime>(), reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a text key on field 1, two flags on fields 3 and 4, and a position (0 to 7) on field
	/// 5; field 2 is not used.
	/// </summary>
	private static void Write(GuideRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(GuideRule)) TypeModel.ThrowUnexpectedSubtype(typeof(GuideRule), obj.GetType());
		if (obj.Textkey != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Textkey, writer); }
		if (obj.StopTime) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.StopTime, writer); }
		if (obj.CloseOnClick) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.CloseOnClick, writer); }
		if (obj.Position != default(GuidePosition)) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); Write(obj.Position, writer); }
	}
	/// <summary>
	/// Merges the guide; field 2 is skipped, and a position of 8 or more throws.
	/// </summary>
	private static GuideRule Read(GuideRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (GuideRule)BclHelpers.GetUninitializedObject(typeof(GuideRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Textkey = reader.ReadString(); continue;
			case 3: obj.StopTime = reader.ReadBoolean(); continue;
			case 4: obj.CloseOnClick = reader.ReadBoolean(); continue;
			case 5: obj.Position = Read(obj.Position, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes an action id with 57 wire values (0 to 56), an entity name and five flags on fields 3
	/// to 7.
	/// </summary>
	private static void Write(TutorialActionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TutorialActionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TutorialActionRule), obj.GetType());
		if (obj.Id != default(ActionId)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Id, writer); }
		if (obj.Entity != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Entity, writer); }
		if (obj.Force) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Force, writer); }
		if (obj.Arrow) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Arrow, writer); }
		if (obj.Focus) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Focus, writer); }
		if (obj.Tap) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Tap, writer); }
		if (obj.Text) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Text, writer); }
	}
	/// <summary>
	/// Merges the action; an id of 57 or more throws.
	/// </summary>
	private static TutorialActionRule Read(TutorialActionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TutorialActionRule)BclHelpers.GetUninitializedObject(typeof(TutorialActionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Id = Read(obj.Id, reader); continue;
			case 2: obj.Entity = reader.ReadString(); continue;
			case 3: obj.Force = reader.ReadBoolean(); continue;
			case 4: obj.Arrow = reader.ReadBoolean(); continue;
			case 5: obj.Focus = reader.ReadBoolean(); continue;
			case 6: obj.Tap = reader.ReadBoolean(); continue;
			case 7: obj.Text = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a condition type (0 to 26), upgrade, stage, movie, achievement and campaign names,
	/// two level ints, an amount, a currency and a location; field 8 is not used.
	/// </summary>
	private static void Write(TutorialConditionRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TutorialConditionRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TutorialConditionRule), obj.GetType());
		if (obj.Type != default(TutorialConditionType)) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Type, writer); }
		if (obj.Upgrade != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Upgrade, writer); }
		if (obj.UpgradeLevel != default(int)) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.UpgradeLevel, writer); }
		if (obj.Stage != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.Stage, writer); }
		if (obj.Movie != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.Movie, writer); }
		if (obj.Achievement != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(obj.Achievement, writer); }
		if (obj.AchievementLevel != default(int)) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.AchievementLevel, writer); }
		if (obj.Campaign != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); ProtoWriter.WriteString(obj.Campaign, writer); }
		if (obj.Amount != default(int)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Amount, writer); }
		if (obj.Currency != default(Currency)) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); Write(obj.Currency, writer); }
		if (obj.Location != default(LocationType)) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); Write(obj.Location, writer); }
	}
	/// <summary>
	/// Merges the condition; field 8 is skipped, Location allows 0 to 29 and Currency 0 to 4.
	/// </summary>
	private static TutorialConditionRule Read(TutorialConditionRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TutorialConditionRule)BclHelpers.GetUninitializedObject(typeof(TutorialConditionRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Type = Read(obj.Type, reader); continue;
			case 2: obj.Upgrade = reader.ReadString(); continue;
			case 3: obj.UpgradeLevel = reader.ReadInt32(); continue;
			case 4: obj.Stage = reader.ReadString(); continue;
			case 5: obj.Movie = reader.ReadString(); continue;
			case 6: obj.Achievement = reader.ReadString(); continue;
			case 7: obj.AchievementLevel = reader.ReadInt32(); continue;
			case 9: obj.Campaign = reader.ReadString(); continue;
			case 10: obj.Amount = reader.ReadInt32(); continue;
			case 11: obj.Currency = Read(obj.Currency, reader); continue;
			case 12: obj.Location = Read(obj.Location, reader); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a guide frame on field 1 and a tutorial name on field 2.
	/// </summary>
	private static void Write(TutorialEventRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TutorialEventRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TutorialEventRule), obj.GetType());
		if (obj.Guide != null) WriteSubItem(1, obj.Guide, writer, Write);
		if (obj.Tutorial != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Tutorial, writer); }
	}
	/// <summary>
	/// Merges the event; the guide merges into the object held.
	/// </summary>
	private static TutorialEventRule Read(TutorialEventRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TutorialEventRule)BclHelpers.GetUninitializedObject(typeof(TutorialEventRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Guide = ReadSubItem(obj.Guide, reader, Read); continue;
			case 2: obj.Tutorial = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a tutorial: name, the condition list on field 2, an action frame on field 9,
	/// location, two times, a currency to collect, pre and post event frames on fields 16 and 17,
	/// two text keys and an analytics id; numbers 3 to 8, 14 and 15 are not used.
	/// </summary>
	private static void Write(TutorialRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(TutorialRule)) TypeModel.ThrowUnexpectedSubtype(typeof(TutorialRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Conditions != null) foreach (TutorialConditionRule item in obj.Conditions) WriteSubItem(2, item, writer, Write);
		if (obj.Action != null) WriteSubItem(9, obj.Action, writer, Write);
		if (obj.Location != default(LocationType)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); Write(obj.Location, writer); }
		if (obj.MinSessionTime != default(int)) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinSessionTime, writer); }
		if (obj.MinDelayTime != default(int)) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.MinDelayTime, writer); }
		if (obj.CollectCurrency != default(Currency)) { ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer); Write(obj.CollectCurrency, writer); }
		if (obj.PreEvent != null) WriteSubItem(16, obj.PreEvent, writer, Write);
		if (obj.PostEvent != null) WriteSubItem(17, obj.PostEvent, writer, Write);
		if (obj.TextLocalizationKey != null) { ProtoWriter.WriteFieldHeader(18, WireType.String, writer); ProtoWriter.WriteString(obj.TextLocalizationKey, writer); }
		if (obj.GuideLocalizationKey != null) { ProtoWriter.WriteFieldHeader(19, WireType.String, writer); ProtoWriter.WriteString(obj.GuideLocalizationKey, writer); }
		if (obj.AnalyticsId != default(int)) { ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.AnalyticsId, writer); }
	}
	/// <summary>
	/// Merges the tutorial; conditions append as new objects, the action and event frames merge,
	/// and numbers 3 to 8, 14 and 15 are skipped.
	/// </summary>
	private static TutorialRule Read(TutorialRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (TutorialRule)BclHelpers.GetUninitializedObject(typeof(TutorialRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Conditions = ReadList(obj.Conditions, reader, r => ReadSubItem((TutorialConditionRule)null, r, Read)); continue;
			case 9: obj.Action = ReadSubItem(obj.Action, reader, Read); continue;
			case 10: obj.Location = Read(obj.Location, reader); continue;
			case 11: obj.MinSessionTime = reader.ReadInt32(); continue;
			case 12: obj.MinDelayTime = reader.ReadInt32(); continue;
			case 13: obj.CollectCurrency = Read(obj.CollectCurrency, reader); continue;
			case 16: obj.PreEvent = ReadSubItem(obj.PreEvent, reader, Read); continue;
			case 17: obj.PostEvent = ReadSubItem(obj.PostEvent, reader, Read); continue;
			case 18: obj.TextLocalizationKey = reader.ReadString(); continue;
			case 19: obj.GuideLocalizationKey = reader.ReadString(); continue;
			case 20: obj.AnalyticsId = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a validity flag and a message, so an invalid response without a message is an empty
	/// body.
	/// </summary>
	private static void Write(VerificationResponse obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(VerificationResponse)) TypeModel.ThrowUnexpectedSubtype(typeof(VerificationResponse), obj.GetType());
		if (obj.IsValid) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.IsValid, writer); }
		if (obj.Message != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Message, writer); }
	}
	/// <summary>
	/// Merges both fields; a missing flag reads false on a fresh object.
	/// </summary>
	private static VerificationResponse Read(VerificationResponse obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (VerificationResponse)BclHelpers.GetUninitializedObject(typeof(VerificationResponse)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.IsValid = reader.ReadBoolean(); continue;
			case 2: obj.Message = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// Writes a village entity: name, prefab, x and y floats, upgrade name, campaign name on field
	/// 7, name key, a flipped flag, an upgrade type raw int, sound and prefab names, a shop type
	/// raw int and a coming-soon flag; field 6 is not used.
	/// </summary>
	private static void Write(VillageEntityRule obj, ProtoWriter writer) {
		if (obj.GetType() != typeof(VillageEntityRule)) TypeModel.ThrowUnexpectedSubtype(typeof(VillageEntityRule), obj.GetType());
		if (obj.Name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Name, writer); }
		if (obj.Prefab != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Prefab, writer); }
		if (obj.X != default(float)) { ProtoWriter.WriteFieldHeader(3, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.X, writer); }
		if (obj.Y != default(float)) { ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.Y, writer); }
		if (obj.UpgradeName != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.UpgradeName, writer); }
		if (obj.CampaignName != null) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); ProtoWriter.WriteString(obj.CampaignName, writer); }
		if (obj.NameLocalizationKey != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); ProtoWriter.WriteString(obj.NameLocalizationKey, writer); }
		if (obj.Flipped) { ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.Flipped, writer); }
		if (obj.UpgradeType != default(UpgradeType)) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); Write(obj.UpgradeType, writer); }
		if (obj.SelectionSound != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, writer); ProtoWriter.WriteString(obj.SelectionSound, writer); }
		if (obj.ConstructionSitePrefab != null) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); ProtoWriter.WriteString(obj.ConstructionSitePrefab, writer); }
		if (obj.ConstructionSiteSound != null) { ProtoWriter.WriteFieldHeader(13, WireType.String, writer); ProtoWriter.WriteString(obj.ConstructionSiteSound, writer); }
		if (obj.ShopType != default(ShopType)) { ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer); Write(obj.ShopType, writer); }
		if (obj.ComingSoon) { ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.ComingSoon, writer); }
	}
	/// <summary>
	/// Merges the entity; field 6 is skipped, and both raw-int enums accept any value.
	/// </summary>
	private static VillageEntityRule Read(VillageEntityRule obj, ProtoReader reader) {
		if (obj == null) ProtoReader.NoteObject(obj = (VillageEntityRule)BclHelpers.GetUninitializedObject(typeof(VillageEntityRule)), reader);
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: obj.Name = reader.ReadString(); continue;
			case 2: obj.Prefab = reader.ReadString(); continue;
			case 3: obj.X = reader.ReadSingle(); continue;
			case 4: obj.Y = reader.ReadSingle(); continue;
			case 5: obj.UpgradeName = reader.ReadString(); continue;
			case 7: obj.CampaignName = reader.ReadString(); continue;
			case 8: obj.NameLocalizationKey = reader.ReadString(); continue;
			case 9: obj.Flipped = reader.ReadBoolean(); continue;
			case 10: obj.UpgradeType = Read(obj.UpgradeType, reader); continue;
			case 11: obj.SelectionSound = reader.ReadString(); continue;
			case 12: obj.ConstructionSitePrefab = reader.ReadString(); continue;
			case 13: obj.ConstructionSiteSound = reader.ReadString(); continue;
			case 14: obj.ShopType = Read(obj.ShopType, reader); continue;
			case 15: obj.ComingSoon = reader.ReadBoolean(); continue;
			default: reader.SkipField(); continue;
		}
		return obj;
	}
	/// <summary>
	/// AchievementState is checked against wire values 0 to 3, so 4 throws both ways.
	/// </summary>
	private static void Write(AchievementData.AchievementState value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static AchievementData.AchievementState Read(AchievementData.AchievementState value, ProtoReader reader) { return ReadEnum<AchievementData.AchievementState>(4, reader); }
	/// <summary>The numbers of the ConfigurationData writer; other networks throw.</summary>
	private static void Write(AdNetwork value, ProtoWriter writer) {
		// Each case maps one named member to a fixed number, Invalid to 0 and the others to 1 to
		// 8, so the wire number comes from this table and not from how the enum numbers its
		// members.
		switch (value) {
			case AdNetwork.Invalid: ProtoWriter.WriteInt32(0, writer); break;
			case AdNetwork.Trollster: ProtoWriter.WriteInt32(1, writer); break;
			case AdNetwork.Chartboost: ProtoWriter.WriteInt32(2, writer); break;
			case AdNetwork.Flurry: ProtoWriter.WriteInt32(3, writer); break;
			case AdNetwork.AdColony: ProtoWriter.WriteInt32(4, writer); break;
			case AdNetwork.Applovin: ProtoWriter.WriteInt32(5, writer); break;
			case AdNetwork.Everyplay: ProtoWriter.WriteInt32(6, writer); break;
			case AdNetwork.Applifier: ProtoWriter.WriteInt32(7, writer); break;
			case AdNetwork.Tapjoy: ProtoWriter.WriteInt32(8, writer); break;
			// A value with no case, such as one cast from an out-of-range int, throws instead of
			// writing.
			default: ProtoWriter.ThrowEnumException(writer, value); break;
		}
	}
	/// <summary>
	/// Reads through the same table in reverse, so wire 9 or more, or any negative number, throws.
	/// </summary>
	private static AdNetwork Read(AdNetwork value, ProtoReader reader) {
		int wire = reader.ReadInt32();
		switch (wire) {
			case 0: return AdNetwork.Invalid;
			case 1: return AdNetwork.Trollster;
			case 2: return AdNetwork.Chartboost;
			case 3: return AdNetwork.Flurry;
			case 4: return AdNetwork.AdColony;
			case 5: return AdNetwork.Applovin;
			case 6: return AdNetwork.Everyplay;
			case 7: return AdNetwork.Applifier;
			case 8: return AdNetwork.Tapjoy;
			// The return after the throw is never reached, but every path of the method must
			// return a value.
			default: reader.ThrowEnumException(typeof(AdNetwork), wire); return AdNetwork.Invalid;
		}
	}
	/// <summary>
	/// AppRequestType takes 0 and 1; 2 throws.
	/// </summary>
	private static void Write(AppRequestData.AppRequestType value, ProtoWriter writer) { WriteEnum(value, 2, writer); }
	private static AppRequestData.AppRequestType Read(AppRequestData.AppRequestType value, ProtoReader reader) { return ReadEnum<AppRequestData.AppRequestType>(2, reader); }
	/// <summary>
	/// LocationType takes 0 to 29; 30 throws.
	/// </summary>
	private static void Write(LocationType value, ProtoWriter writer) { WriteEnum(value, 30, writer); }
	private static LocationType Read(LocationType value, ProtoReader reader) { return ReadEnum<LocationType>(30, reader); }
	/// <summary>
	/// PushType takes 0 to 3.
	/// </summary>
	private static void Write(PushType value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static PushType Read(PushType value, ProtoReader reader) { return ReadEnum<PushType>(4, reader); }
	/// <summary>
	/// PushSource takes 0 and 1.
	/// </summary>
	private static void Write(PushSource value, ProtoWriter writer) { WriteEnum(value, 2, writer); }
	private static PushSource Read(PushSource value, ProtoReader reader) { return ReadEnum<PushSource>(2, reader); }
	/// <summary>
	/// AbilityConditionType takes 0 to 4.
	/// </summary>
	private static void Write(AbilityConditionType value, ProtoWriter writer) { WriteEnum(value, 5, writer); }
	private static AbilityConditionType Read(AbilityConditionType value, ProtoReader reader) { return ReadEnum<AbilityConditionType>(5, reader); }
	/// <summary>
	/// The swap-lane mode takes 0 to 2.
	/// </summary>
	private static void Write(AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode value, ProtoWriter writer) { WriteEnum(value, 3, writer); }
	private static AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode Read(AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode value, ProtoReader reader) { return ReadEnum<AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode>(3, reader); }
	/// <summary>
	/// Death takes 0 to 12; 13 throws.
	/// </summary>
	private static void Write(Death value, ProtoWriter writer) { WriteEnum(value, 13, writer); }
	private static Death Read(Death value, ProtoReader reader) { return ReadEnum<Death>(13, reader); }
	/// <summary>
	/// AchievementType takes 0 to 16.
	/// </summary>
	private static void Write(AchievementType value, ProtoWriter writer) { WriteEnum(value, 17, writer); }
	private static AchievementType Read(AchievementType value, ProtoReader reader) { return ReadEnum<AchievementType>(17, reader); }
	/// <summary>Flags pass through as their number.</summary>
	private static void Write(UpgradeType value, ProtoWriter writer) {
		// The cast writes the raw int, so values with several bits set, or negative ones, go out
		// unchecked.
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static UpgradeType Read(UpgradeType value, ProtoReader reader) {
		// Any int read becomes an UpgradeType, including combinations and numbers with no named
		// member.
		return (UpgradeType)reader.ReadInt32();
	}
	/// <summary>
	/// Currency takes 0 to 4, so 5 throws in every map key, member or condition that uses it.
	/// </summary>
	private static void Write(Currency value, ProtoWriter writer) { WriteEnum(value, 5, writer); }
	private static Currency Read(Currency value, ProtoReader reader) { return ReadEnum<Currency>(5, reader); }
	/// <summary>
	/// LevelType takes 0 to 3.
	/// </summary>
	private static void Write(LevelType value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static LevelType Read(LevelType value, ProtoReader reader) { return ReadEnum<LevelType>(4, reader); }
	/// <summary>
	/// AttackType takes 0 to 4.
	/// </summary>
	private static void Write(AttackType value, ProtoWriter writer) { WriteEnum(value, 5, writer); }
	private static AttackType Read(AttackType value, ProtoReader reader) { return ReadEnum<AttackType>(5, reader); }
	/// <summary>
	/// ColumnSpawnType takes 0 to 3.
	/// </summary>
	private static void Write(ColumnSpawnType value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static ColumnSpawnType Read(ColumnSpawnType value, ProtoReader reader) { return ReadEnum<ColumnSpawnType>(4, reader); }
	/// <summary>
	/// With a count of 1, only 0 is accepted in either direction.
	/// </summary>
	private static void Write(RowSpawnType value, ProtoWriter writer) { WriteEnum(value, 1, writer); }
	private static RowSpawnType Read(RowSpawnType value, ProtoReader reader) { return ReadEnum<RowSpawnType>(1, reader); }
	/// <summary>
	/// Facing takes 0 and 1.
	/// </summary>
	private static void Write(Facing value, ProtoWriter writer) { WriteEnum(value, 2, writer); }
	private static Facing Read(Facing value, ProtoReader reader) { return ReadEnum<Facing>(2, reader); }
	/// <summary>
	/// AttachmentPoint takes 0 to 9, and it is shared by the fx, visual and attached-unit readers.
	/// </summary>
	private static void Write(AttachmentPoint value, ProtoWriter writer) { WriteEnum(value, 10, writer); }
	private static AttachmentPoint Read(AttachmentPoint value, ProtoReader reader) { return ReadEnum<AttachmentPoint>(10, reader); }
	/// <summary>
	/// BuffConditionType takes 0 and 1.
	/// </summary>
	private static void Write(BuffConditionType value, ProtoWriter writer) { WriteEnum(value, 2, writer); }
	private static BuffConditionType Read(BuffConditionType value, ProtoReader reader) { return ReadEnum<BuffConditionType>(2, reader); }
	/// <summary>
	/// BuffEffectType takes 0 to 10.
	/// </summary>
	private static void Write(BuffEffectType value, ProtoWriter writer) { WriteEnum(value, 11, writer); }
	private static BuffEffectType Read(BuffEffectType value, ProtoReader reader) { return ReadEnum<BuffEffectType>(11, reader); }
	/// <summary>Flags pass through as their number.</summary>
	private static void Write(StatusEffectMask value, ProtoWriter writer) {
		// The mask goes out as its int without checks, so any bit pattern round-trips.
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static StatusEffectMask Read(StatusEffectMask value, ProtoReader reader) {
		// Any int becomes a mask, including bits with no named member.
		return (StatusEffectMask)reader.ReadInt32();
	}
	/// <summary>
	/// RelativeTargetingType takes 0 to 2.
	/// </summary>
	private static void Write(RelativeTargetingType value, ProtoWriter writer) { WriteEnum(value, 3, writer); }
	private static RelativeTargetingType Read(RelativeTargetingType value, ProtoReader reader) { return ReadEnum<RelativeTargetingType>(3, reader); }
	/// <summary>
	/// LevelContentType takes 0 to 3.
	/// </summary>
	private static void Write(LevelContentType value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static LevelContentType Read(LevelContentType value, ProtoReader reader) { return ReadEnum<LevelContentType>(4, reader); }
	/// <summary>
	/// TemplateLayer takes 0 to 3.
	/// </summary>
	private static void Write(TemplateLayer value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static TemplateLayer Read(TemplateLayer value, ProtoReader reader) { return ReadEnum<TemplateLayer>(4, reader); }
	/// <summary>
	/// GameMode takes 0 and 1.
	/// </summary>
	private static void Write(GameMode value, ProtoWriter writer) { WriteEnum(value, 2, writer); }
	private static GameMode Read(GameMode value, ProtoReader reader) { return ReadEnum<GameMode>(2, reader); }
	/// <summary>
	/// ObjectiveType takes only 0, so every nonzero value throws.
	/// </summary>
	private static void Write(ObjectiveType value, ProtoWriter writer) { WriteEnum(value, 1, writer); }
	private static ObjectiveType Read(ObjectiveType value, ProtoReader reader) { return ReadEnum<ObjectiveType>(1, reader); }
	/// <summary>
	/// ProjectileType takes 0 to 5.
	/// </summary>
	private static void Write(ProjectileType value, ProtoWriter writer) { WriteEnum(value, 6, writer); }
	private static ProjectileType Read(ProjectileType value, ProtoReader reader) { return ReadEnum<ProjectileType>(6, reader); }
	/// <summary>
	/// UpgradeId takes 0 to 39.
	/// </summary>
	private static void Write(UpgradeId value, ProtoWriter writer) { WriteEnum(value, 40, writer); }
	private static UpgradeId Read(UpgradeId value, ProtoReader reader) { return ReadEnum<UpgradeId>(40, reader); }
	/// <summary>
	/// TargetingType takes 0 to 8.
	/// </summary>
	private static void Write(TargetingType value, ProtoWriter writer) { WriteEnum(value, 9, writer); }
	private static TargetingType Read(TargetingType value, ProtoReader reader) { return ReadEnum<TargetingType>(9, reader); }
	/// <summary>
	/// UnitSideTargeting takes 0 to 2.
	/// </summary>
	private static void Write(UnitSideTargeting value, ProtoWriter writer) { WriteEnum(value, 3, writer); }
	private static UnitSideTargeting Read(UnitSideTargeting value, ProtoReader reader) { return ReadEnum<UnitSideTargeting>(3, reader); }
	/// <summary>Flags pass through as their number.</summary>
	private static void Write(TargetingFlag value, ProtoWriter writer) {
		// Targeting flags go out as their raw int, so 1 | 2 is written as 3.
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static TargetingFlag Read(TargetingFlag value, ProtoReader reader) {
		// Any int read becomes a TargetingFlag value.
		return (TargetingFlag)reader.ReadInt32();
	}
	/// <summary>
	/// TargetingSelectionType takes 0 to 13.
	/// </summary>
	private static void Write(TargetingSelectionType value, ProtoWriter writer) { WriteEnum(value, 14, writer); }
	private static TargetingSelectionType Read(TargetingSelectionType value, ProtoReader reader) { return ReadEnum<TargetingSelectionType>(14, reader); }
	/// <summary>
	/// TimedEventType takes 0 to 3.
	/// </summary>
	private static void Write(TimedEventType value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static TimedEventType Read(TimedEventType value, ProtoReader reader) { return ReadEnum<TimedEventType>(4, reader); }
	/// <summary>
	/// UnitEffectTriggerType takes 0 to 3.
	/// </summary>
	private static void Write(UnitEffectTriggerType value, ProtoWriter writer) { WriteEnum(value, 4, writer); }
	private static UnitEffectTriggerType Read(UnitEffectTriggerType value, ProtoReader reader) { return ReadEnum<UnitEffectTriggerType>(4, reader); }
	/// <summary>
	/// UnitSide takes 0 to 2.
	/// </summary>
	private static void Write(UnitSide value, ProtoWriter writer) { WriteEnum(value, 3, writer); }
	private static UnitSide Read(UnitSide value, ProtoReader reader) { return ReadEnum<UnitSide>(3, reader); }
	/// <summary>Flags pass through as their number.</summary>
	private static void Write(UnitClass value, ProtoWriter writer) {
		// The class goes out as its raw int, with no range check.
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static UnitClass Read(UnitClass value, ProtoReader reader) {
		// Any int read becomes a UnitClass value.
		return (UnitClass)reader.ReadInt32();
	}
	/// <summary>
	/// GuidePosition takes 0 to 7.
	/// </summary>
	private static void Write(GuidePosition value, ProtoWriter writer) { WriteEnum(value, 8, writer); }
	private static GuidePosition Read(GuidePosition value, ProtoReader reader) { return ReadEnum<GuidePosition>(8, reader); }
	/// <summary>
	/// ActionId takes 0 to 56; 57 throws.
	/// </summary>
	private static void Write(ActionId value, ProtoWriter writer) { WriteEnum(value, 57, writer); }
	private static ActionId Read(ActionId value, ProtoReader reader) { return ReadEnum<ActionId>(57, reader); }
	/// <summary>
	/// TutorialConditionType takes 0 to 26.
	/// </summary>
	private static void Write(TutorialConditionType value, ProtoWriter writer) { WriteEnum(value, 27, writer); }
	private static TutorialConditionType Read(TutorialConditionType value, ProtoReader reader) { return ReadEnum<TutorialConditionType>(27, reader); }
	/// <summary>Flags pass through as their number.</summary>
	private static void Write(ShopType value, ProtoWriter writer) {
		// The shop type goes out as its raw int.
		ProtoWriter.WriteInt32((int)value, writer);
	}
	private static ShopType Read(ShopType value, ProtoReader reader) {
		// Any int read becomes a ShopType value.
		return (ShopType)reader.ReadInt32();
	}
	/// <summary>
	/// DeploymentType takes 0 to 2.
	/// </summary>
	private static void Write(DeploymentType value, ProtoWriter writer) { WriteEnum(value, 3, writer); }
	private static DeploymentType Read(DeploymentType value, ProtoReader reader) { return ReadEnum<DeploymentType>(3, reader); }
	/// <summary>
	/// BudgetType takes 0 and 1.
	/// </summary>
	private static void Write(BudgetType value, ProtoWriter writer) { WriteEnum(value, 2, writer); }
	private static BudgetType Read(BudgetType value, ProtoReader reader) { return ReadEnum<BudgetType>(2, reader); }
	/// <summary>
	/// ExperienceEventType takes 0 to 2.
	/// </summary>
	private static void Write(ExperienceEventType value, ProtoWriter writer) { WriteEnum(value, 3, writer); }
	private static ExperienceEventType Read(ExperienceEventType value, ProtoReader reader) { return ReadEnum<ExperienceEventType>(3, reader); }
	/// <summary>
	/// Writes one entry body of the network weight map: the key through the network table on field
	/// 1 and the weight on field 2, both always, so an entry for Invalid with weight 0 still takes
	/// two fields.
	/// </summary>
	private static void Write(KeyValuePair<AdNetwork, int> obj, ProtoWriter writer) {
		{ ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Key, writer); }
		{ ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Value, writer); }
	}
	/// <summary>
	/// Starts from the pair passed in, which ReadMap gives as default, and overwrites key or value
	/// as their fields arrive; a pair is an immutable struct, so a new one is built at the end.
	/// </summary>
	private static KeyValuePair<AdNetwork, int> Read(KeyValuePair<AdNetwork, int> obj, ProtoReader reader) {
		AdNetwork key = obj.Key;
		int value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = Read(key, reader); continue;
			case 2: value = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<AdNetwork, int>(key, value);
	}
	/// <summary>
	/// Writes a name-to-count entry, used by the kill, place and cast count maps, the enemy weights
	/// and the provided upgrades; the key is left out when null, and the count is always written,
	/// even 0.
	/// </summary>
	private static void Write(KeyValuePair<string, int> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		{ ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Value, writer); }
	}
	/// <summary>
	/// Returns a new pair from the fields seen, so an entry with only field 2 yields a null key,
	/// which ReadMap cannot store.
	/// </summary>
	private static KeyValuePair<string, int> Read(KeyValuePair<string, int> obj, ProtoReader reader) {
		string key = obj.Key;
		int value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, int>(key, value);
	}
	/// <summary>
	/// Writes a win count entry with the LevelType key on field 1 and the count on field 2, both
	/// always.
	/// </summary>
	private static void Write(KeyValuePair<LevelType, int> obj, ProtoWriter writer) {
		{ ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Key, writer); }
		{ ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Value, writer); }
	}
	/// <summary>
	/// A key of 4 or more throws; a missing key leaves level type 0.
	/// </summary>
	private static KeyValuePair<LevelType, int> Read(KeyValuePair<LevelType, int> obj, ProtoReader reader) {
		LevelType key = obj.Key;
		int value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = Read(key, reader); continue;
			case 2: value = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<LevelType, int>(key, value);
	}
	/// <summary>
	/// Writes a login entry: the deployment key always, and the id string on field 2 only when not
	/// null.
	/// </summary>
	private static void Write(KeyValuePair<DeploymentType, string> obj, ProtoWriter writer) {
		{ ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Key, writer); }
		if (obj.Value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Value, writer); }
	}
	/// <summary>
	/// Builds the login pair from the fields read; a missing id gives a null value, which a
	/// dictionary can store.
	/// </summary>
	private static KeyValuePair<DeploymentType, string> Read(KeyValuePair<DeploymentType, string> obj, ProtoReader reader) {
		DeploymentType key = obj.Key;
		string value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = Read(key, reader); continue;
			case 2: value = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<DeploymentType, string>(key, value);
	}
	/// <summary>
	/// Writes a currency entry for storage or starting currencies: the key and the amount, both
	/// always.
	/// </summary>
	private static void Write(KeyValuePair<Currency, int> obj, ProtoWriter writer) {
		{ ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Key, writer); }
		{ ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Value, writer); }
	}
	/// <summary>
	/// A key of 5 or more throws in the currency reader; a missing amount leaves 0.
	/// </summary>
	private static KeyValuePair<Currency, int> Read(KeyValuePair<Currency, int> obj, ProtoReader reader) {
		Currency key = obj.Key;
		int value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = Read(key, reader); continue;
			case 2: value = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<Currency, int>(key, value);
	}
	/// <summary>
	/// Writes the key, then each int of the list under field 2 of the entry, so a null or empty
	/// list leaves only the key.
	/// </summary>
	private static void Write(KeyValuePair<BudgetType, List<int>> obj, ProtoWriter writer) {
		{ ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Key, writer); }
		if (obj.Value != null) foreach (int item in obj.Value) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
	}
	/// <summary>
	/// Reads a budget entry; the list starts null from ReadMap, so it holds only this entry's ints,
	/// and two runs of field 2 inside one entry are joined.
	/// </summary>
	private static KeyValuePair<BudgetType, List<int>> Read(KeyValuePair<BudgetType, List<int>> obj, ProtoReader reader) {
		BudgetType key = obj.Key;
		List<int> value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = Read(key, reader); continue;
			// ReadList makes the list on the first int and appends the rest of the run.
			case 2: value = ReadList(value, reader, r => r.ReadInt32()); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<BudgetType, List<int>>(key, value);
	}
	/// <summary>
	/// Writes an achievement table entry for field 1 of the export: the name, then the rule as a
	/// nested frame when not null.
	/// </summary>
	private static void Write(KeyValuePair<string, AchievementRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// The rule starts null from ReadMap, so each entry makes a new AchievementRule and never
	/// merges with one already in the dictionary.
	/// </summary>
	private static KeyValuePair<string, AchievementRule> Read(KeyValuePair<string, AchievementRule> obj, ProtoReader reader) {
		string key = obj.Key;
		AchievementRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, AchievementRule>(key, value);
	}
	/// <summary>
	/// Writes a buff table entry for field 2 of the export, with the name on 1 and the rule frame
	/// on 2.
	/// </summary>
	private static void Write(KeyValuePair<string, BuffRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a buff entry; a second field 2 inside the same entry merges into the rule read first.
	/// </summary>
	private static KeyValuePair<string, BuffRule> Read(KeyValuePair<string, BuffRule> obj, ProtoReader reader) {
		string key = obj.Key;
		BuffRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, BuffRule>(key, value);
	}
	/// <summary>
	/// Writes a campaign table entry for field 3, the name and then the rule frame.
	/// </summary>
	private static void Write(KeyValuePair<string, CampaignRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a campaign entry; the rule frame is read with its own length limit, so its fields
	/// cannot run into the entry's.
	/// </summary>
	private static KeyValuePair<string, CampaignRule> Read(KeyValuePair<string, CampaignRule> obj, ProtoReader reader) {
		string key = obj.Key;
		CampaignRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, CampaignRule>(key, value);
	}
	/// <summary>
	/// Writes a building table entry for field 4.
	/// </summary>
	private static void Write(KeyValuePair<string, BuildingRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a building entry into a new BuildingRule.
	/// </summary>
	private static KeyValuePair<string, BuildingRule> Read(KeyValuePair<string, BuildingRule> obj, ProtoReader reader) {
		string key = obj.Key;
		BuildingRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, BuildingRule>(key, value);
	}
	/// <summary>
	/// Writes a lane table entry for field 5.
	/// </summary>
	private static void Write(KeyValuePair<string, LaneRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a lane entry; an entry without field 2 stores null for its name.
	/// </summary>
	private static KeyValuePair<string, LaneRule> Read(KeyValuePair<string, LaneRule> obj, ProtoReader reader) {
		string key = obj.Key;
		LaneRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, LaneRule>(key, value);
	}
	/// <summary>
	/// Writes a level table entry for field 6, the rule frame written by its own Write overload.
	/// </summary>
	private static void Write(KeyValuePair<string, LevelRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a level entry; the rule frame is handed to the LevelRule reader through ReadSubItem.
	/// </summary>
	private static KeyValuePair<string, LevelRule> Read(KeyValuePair<string, LevelRule> obj, ProtoReader reader) {
		string key = obj.Key;
		LevelRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, LevelRule>(key, value);
	}
	/// <summary>
	/// Writes a level template entry for field 7.
	/// </summary>
	private static void Write(KeyValuePair<string, LevelTemplateRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a template entry into a new LevelTemplateRule.
	/// </summary>
	private static KeyValuePair<string, LevelTemplateRule> Read(KeyValuePair<string, LevelTemplateRule> obj, ProtoReader reader) {
		string key = obj.Key;
		LevelTemplateRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, LevelTemplateRule>(key, value);
	}
	/// <summary>
	/// Writes an objective entry for field 8.
	/// </summary>
	private static void Write(KeyValuePair<string, ObjectiveRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads an objective entry; a nonzero type inside the rule throws and stops the whole read.
	/// </summary>
	private static KeyValuePair<string, ObjectiveRule> Read(KeyValuePair<string, ObjectiveRule> obj, ProtoReader reader) {
		string key = obj.Key;
		ObjectiveRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, ObjectiveRule>(key, value);
	}
	/// <summary>
	/// Writes a power curve entry for field 9.
	/// </summary>
	private static void Write(KeyValuePair<string, PowerCurveRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a power curve entry into a new PowerCurveRule.
	/// </summary>
	private static KeyValuePair<string, PowerCurveRule> Read(KeyValuePair<string, PowerCurveRule> obj, ProtoReader reader) {
		string key = obj.Key;
		PowerCurveRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, PowerCurveRule>(key, value);
	}
	/// <summary>
	/// Writes a resource entry for field 10.
	/// </summary>
	private static void Write(KeyValuePair<string, ResourceRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a resource entry into a new ResourceRule.
	/// </summary>
	private static KeyValuePair<string, ResourceRule> Read(KeyValuePair<string, ResourceRule> obj, ProtoReader reader) {
		string key = obj.Key;
		ResourceRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, ResourceRule>(key, value);
	}
	/// <summary>
	/// Writes a spell entry for field 11.
	/// </summary>
	private static void Write(KeyValuePair<string, SpellRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a spell entry into a new SpellRule.
	/// </summary>
	private static KeyValuePair<string, SpellRule> Read(KeyValuePair<string, SpellRule> obj, ProtoReader reader) {
		string key = obj.Key;
		SpellRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, SpellRule>(key, value);
	}
	/// <summary>
	/// Writes a tile map entry for field 12.
	/// </summary>
	private static void Write(KeyValuePair<string, TileMapRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a tile map entry into a new TileMapRule.
	/// </summary>
	private static KeyValuePair<string, TileMapRule> Read(KeyValuePair<string, TileMapRule> obj, ProtoReader reader) {
		string key = obj.Key;
		TileMapRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, TileMapRule>(key, value);
	}
	/// <summary>
	/// Writes a unit entry for field 13; the unit frame can hold level, ability and AI frames
	/// several levels deep.
	/// </summary>
	private static void Write(KeyValuePair<string, UnitRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a unit entry into a new UnitRule.
	/// </summary>
	private static KeyValuePair<string, UnitRule> Read(KeyValuePair<string, UnitRule> obj, ProtoReader reader) {
		string key = obj.Key;
		UnitRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, UnitRule>(key, value);
	}
	/// <summary>
	/// Writes an upgrade entry for field 14.
	/// </summary>
	private static void Write(KeyValuePair<string, UpgradeRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads an upgrade entry into a new UpgradeRule.
	/// </summary>
	private static KeyValuePair<string, UpgradeRule> Read(KeyValuePair<string, UpgradeRule> obj, ProtoReader reader) {
		string key = obj.Key;
		UpgradeRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, UpgradeRule>(key, value);
	}
	/// <summary>
	/// Writes an army entry for field 15.
	/// </summary>
	private static void Write(KeyValuePair<string, ArmyRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads an army entry into a new ArmyRule.
	/// </summary>
	private static KeyValuePair<string, ArmyRule> Read(KeyValuePair<string, ArmyRule> obj, ProtoReader reader) {
		string key = obj.Key;
		ArmyRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, ArmyRule>(key, value);
	}
	/// <summary>
	/// Writes a village entity entry for field 16.
	/// </summary>
	private static void Write(KeyValuePair<string, VillageEntityRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a village entity entry into a new VillageEntityRule.
	/// </summary>
	private static KeyValuePair<string, VillageEntityRule> Read(KeyValuePair<string, VillageEntityRule> obj, ProtoReader reader) {
		string key = obj.Key;
		VillageEntityRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, VillageEntityRule>(key, value);
	}
	/// <summary>
	/// Writes a tutorial entry for field 17.
	/// </summary>
	private static void Write(KeyValuePair<string, TutorialRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a tutorial entry into a new TutorialRule.
	/// </summary>
	private static KeyValuePair<string, TutorialRule> Read(KeyValuePair<string, TutorialRule> obj, ProtoReader reader) {
		string key = obj.Key;
		TutorialRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, TutorialRule>(key, value);
	}
	/// <summary>
	/// Writes an offer entry for field 19.
	/// </summary>
	private static void Write(KeyValuePair<string, OfferRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads an offer entry into a new OfferRule.
	/// </summary>
	private static KeyValuePair<string, OfferRule> Read(KeyValuePair<string, OfferRule> obj, ProtoReader reader) {
		string key = obj.Key;
		OfferRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, OfferRule>(key, value);
	}
	/// <summary>
	/// Writes a timed event entry, shared by fields 20 and 21 of the export.
	/// </summary>
	private static void Write(KeyValuePair<string, TimedEventRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a timed event entry into a new TimedEventRule.
	/// </summary>
	private static KeyValuePair<string, TimedEventRule> Read(KeyValuePair<string, TimedEventRule> obj, ProtoReader reader) {
		string key = obj.Key;
		TimedEventRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, TimedEventRule>(key, value);
	}
	/// <summary>
	/// Writes a level background entry for field 22.
	/// </summary>
	private static void Write(KeyValuePair<string, LevelBackgroundRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a background entry into a new LevelBackgroundRule.
	/// </summary>
	private static KeyValuePair<string, LevelBackgroundRule> Read(KeyValuePair<string, LevelBackgroundRule> obj, ProtoReader reader) {
		string key = obj.Key;
		LevelBackgroundRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, LevelBackgroundRule>(key, value);
	}
	/// <summary>
	/// Writes an experience entry of the settings: the event type key and the amount, both always.
	/// </summary>
	private static void Write(KeyValuePair<ExperienceEventType, int> obj, ProtoWriter writer) {
		{ ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); Write(obj.Key, writer); }
		{ ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.Value, writer); }
	}
	/// <summary>
	/// A key of 3 or more throws; a missing key leaves event type 0.
	/// </summary>
	private static KeyValuePair<ExperienceEventType, int> Read(KeyValuePair<ExperienceEventType, int> obj, ProtoReader reader) {
		ExperienceEventType key = obj.Key;
		int value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = Read(key, reader); continue;
			case 2: value = reader.ReadInt32(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<ExperienceEventType, int>(key, value);
	}
	/// <summary>
	/// Writes an ability entry of a unit level: the name, then the ability frame when not null.
	/// </summary>
	private static void Write(KeyValuePair<string, AbilityRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads an ability entry into a new AbilityRule, so each map entry has its own object.
	/// </summary>
	private static KeyValuePair<string, AbilityRule> Read(KeyValuePair<string, AbilityRule> obj, ProtoReader reader) {
		string key = obj.Key;
		AbilityRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, AbilityRule>(key, value);
	}
	/// <summary>
	/// Writes an AI entry of a unit level: the name, then the AI frame.
	/// </summary>
	private static void Write(KeyValuePair<string, AIRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads an AI entry into a new AIRule.
	/// </summary>
	private static KeyValuePair<string, AIRule> Read(KeyValuePair<string, AIRule> obj, ProtoReader reader) {
		string key = obj.Key;
		AIRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, AIRule>(key, value);
	}
	/// <summary>
	/// Writes a renderer entry with key and value strings, each left out when null.
	/// </summary>
	private static void Write(KeyValuePair<string, string> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.Value, writer); }
	}
	/// <summary>
	/// Reads a renderer pair; a missing value stays null and is stored as such.
	/// </summary>
	private static KeyValuePair<string, string> Read(KeyValuePair<string, string> obj, ProtoReader reader) {
		string key = obj.Key;
		string value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = reader.ReadString(); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, string>(key, value);
	}
	/// <summary>
	/// Writes a completion entry; the time is always written, with its Kind, even when it is
	/// default(DateTime).
	/// </summary>
	private static void Write(KeyValuePair<string, DateTime> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		{ ProtoWriter.WriteFieldHeader(2, WireType.String, writer); BclHelpers.WriteDateTimeWithKind(obj.Value, writer); }
	}
	/// <summary>
	/// Reads a completion entry; a missing time leaves default(DateTime).
	/// </summary>
	private static KeyValuePair<string, DateTime> Read(KeyValuePair<string, DateTime> obj, ProtoReader reader) {
		string key = obj.Key;
		DateTime value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = BclHelpers.ReadDateTime(reader); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, DateTime>(key, value);
	}
	/// <summary>
	/// Writes a level reward entry: the name, then the rule frame when not null.
	/// </summary>
	private static void Write(KeyValuePair<string, LevelRewardRule> obj, ProtoWriter writer) {
		if (obj.Key != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.Key, writer); }
		if (obj.Value != null) WriteSubItem(2, obj.Value, writer, Write);
	}
	/// <summary>
	/// Reads a reward entry into a new LevelRewardRule.
	/// </summary>
	private static KeyValuePair<string, LevelRewardRule> Read(KeyValuePair<string, LevelRewardRule> obj, ProtoReader reader) {
		string key = obj.Key;
		LevelRewardRule value = obj.Value;
		int tag;
		while ((tag = reader.ReadFieldHeader()) > 0) switch (tag) {
			case 1: key = reader.ReadString(); continue;
			case 2: value = ReadSubItem(value, reader, Read); continue;
			default: reader.SkipField(); continue;
		}
		return new KeyValuePair<string, LevelRewardRule>(key, value);
	}
}

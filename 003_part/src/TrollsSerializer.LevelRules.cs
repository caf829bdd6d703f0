public sealed partial class TrollsSerializer : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes the three int fields of a LevelRewardEntryRule as varints under tags 1 to 3. Each one
    /// is left out when it is zero. An entry with PowerLevel 5, GoldReward 0 and SupplyCost 2
    /// produces only tags 1 and 3, and the reader below restores GoldReward as 0.
    /// </summary>
    private static void Write(TrollsModel.Rules.LevelRewardEntryRule obj, ProtoBuf.ProtoWriter writer) {
        // The runtime type must equal the declared type exactly. An instance of a derived class
        // throws here instead of being written with only its base fields.
        if ((object)((object)obj).GetType() != (object)typeof(TrollsModel.Rules.LevelRewardEntryRule))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelRewardEntryRule), ((object)obj).GetType());
        {
            int variantLength = obj.PowerLevel;
            // Zero is the default and is skipped. Negative values are still written, and the
            // standard protobuf int32 varint encoding makes each of them ten bytes long.
            if (variantLength != default(int)) {
                // The header for tag 1 with wire type Variant is the single byte (1 << 3) | 0 =
                // 0x08, so PowerLevel 5 is written as the bytes 08 05.
                ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(variantLength, writer);
            }
        }
        {
            int variantLength = obj.GoldReward;
            if (variantLength != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(variantLength, writer);
            }
        }
        {
            int variantLength = obj.SupplyCost;
            if (variantLength != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(variantLength, writer);
            }
        }
    }
    /// <summary>
    /// Reads field headers until ReadFieldHeader returns 0 at the end of the current message or
    /// sub-item, and assigns each known tag onto obj. When obj starts as null, an instance is
    /// created at the first field, or after the loop if there were no fields. The method therefore
    /// never returns null.
    /// </summary>
    private static TrollsModel.Rules.LevelRewardEntryRule Read(TrollsModel.Rules.LevelRewardEntryRule obj, ProtoBuf.ProtoReader reader) {
        int token;
        while ((token = reader.ReadFieldHeader()) > 0) switch (token) {
            case 1:
                // Creates the instance lazily through BclHelpers.GetUninitializedObject, which
                // does not run a constructor. It is registered with the reader through NoteObject
                // before any field is set on it.
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardEntryRule))), reader);
                int powerLevel = obj.PowerLevel = reader.ReadInt32();
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardEntryRule))), reader);
                int goldReward = obj.GoldReward = reader.ReadInt32();
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardEntryRule))), reader);
                int supplyCost = obj.SupplyCost = reader.ReadInt32();
                continue;
            // Unknown tags are consumed with SkipField and dropped. Data carrying extra fields
            // still reads, but those values are not kept on the object.
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardEntryRule))), reader);
                reader.SkipField();
                continue;
        }
        // An empty message reaches this point with obj still null. It still yields an instance
        // whose three ints are all 0.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardEntryRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardEntryRule))), reader);
        return obj;
    }
    /// <summary>
    /// Writes Name under tag 1 and each entry as a length-delimited sub-message under tag 5, in
    /// list order. A null Entries list and an empty one both write nothing for tag 5, so neither
    /// makes the reader create a list.
    /// </summary>
    private static void Write(TrollsModel.Rules.LevelRewardRule obj, ProtoBuf.ProtoWriter writer) {
        if ((object)((object)obj).GetType() != (object)typeof(TrollsModel.Rules.LevelRewardRule))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelRewardRule), ((object)obj).GetType());
        if (obj.Name != null) {
            // Tag 1 with wire type String gives the header byte (1 << 3) | 2 = 0x0A, followed by
            // the length and the UTF-8 bytes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.Name, writer);
        }
        if (obj.Entries != null) {
            global::System.Collections.Generic.List<TrollsModel.Rules.LevelRewardEntryRule> list = obj.Entries;
            global::System.Collections.Generic.List<TrollsModel.Rules.LevelRewardEntryRule>.Enumerator enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    TrollsModel.Rules.LevelRewardEntryRule item = enumerator.Current;
                    // Each element gets its own tag 5 header, the byte 0x2A. StartSubItem and
                    // EndSubItem bracket the nested Write so that the length prefix covers exactly
                    // the bytes of that entry.
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, writer);
                    // Calls the LevelRewardEntryRule overload above, which also runs its
                    // exact-type check on every entry.
                    Write(item, writer);
                    ProtoBuf.ProtoWriter.EndSubItem(token, writer);
                }
            } finally {
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
    }
    /// <summary>
    /// Reads Name from tag 1 and the repeated entries from tag 5. Any other tag is skipped.
    /// </summary>
    private static TrollsModel.Rules.LevelRewardRule Read(TrollsModel.Rules.LevelRewardRule obj, ProtoBuf.ProtoReader reader) {
        int token;
        while ((token = reader.ReadFieldHeader()) > 0) switch (token) {
            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardRule))), reader);
                string name = reader.ReadString();
                // A null string from the reader leaves the current Name unchanged rather than
                // clearing it.
                if (name != null) obj.Name = name;
                continue;
            case 5:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardRule))), reader);
                // Appends to an existing Entries list instead of replacing it. Reading three wire
                // entries into an object that already holds two leaves five.
                global::System.Collections.Generic.List<TrollsModel.Rules.LevelRewardEntryRule> list = obj.Entries;
                global::System.Collections.Generic.List<TrollsModel.Rules.LevelRewardEntryRule> oldList = list;
                if (list == null) list = new global::System.Collections.Generic.List<TrollsModel.Rules.LevelRewardEntryRule>();
                int fieldNumber = reader.FieldNumber;
                // Reads a run of consecutive tag 5 items in one pass. After each sub-item,
                // TryReadFieldHeader consumes the next header only if it is also field 5.
                // Otherwise the loop stops and the outer loop sees that other header. If tag 5
                // appears again after other fields, this case runs again and keeps appending to
                // the same list.
                do {
                    ProtoBuf.SubItemToken subItem = ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Passing null makes each entry a fresh instance built by the entry reader,
                    // rather than a reuse of an earlier one.
                    TrollsModel.Rules.LevelRewardEntryRule item = Read((TrollsModel.Rules.LevelRewardEntryRule)null, reader);
                    ProtoBuf.ProtoReader.EndSubItem(subItem, reader);
                    list.Add(item);
                } while (reader.TryReadFieldHeader(fieldNumber));
                // The property is assigned only when a new list was created here. An existing list
                // was filled in place and needs no assignment.
                if ((object)oldList != (object)list) obj.Entries = list;
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardRule))), reader);
                reader.SkipField();
                continue;
        }
        if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRewardRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRewardRule))), reader);
        return obj;
    }
    /// <summary>
    /// Writes the fields of a LevelRule in ascending tag order: 1, 2, 4 to 12, and then 15 to 17.
    /// Tags 3, 13 and 14 are never written, and the reader skips them if they appear.
    /// </summary>
    private static void Write(TrollsModel.Rules.LevelRule obj, ProtoBuf.ProtoWriter writer) {
        if ((object)((object)obj).GetType() != (object)typeof(TrollsModel.Rules.LevelRule))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelRule), ((object)obj).GetType());
        if (obj.Name != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.Name, writer);
        }
        // Only true is written, as varint 1 under tag 2. False is the default and is left out, so
        // it reads back as false on a new instance.
        if (obj.AlwaysUnlocked) {
            bool variantLength = obj.AlwaysUnlocked;
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(variantLength, writer);
        }
        {
            int variantLength = obj.PowerLevel;
            if (variantLength != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(variantLength, writer);
            }
        }
        // Each string becomes its own tag 5 record; the strings are not packed. A list of two
        // strings writes two tag 5 headers. An empty list writes nothing and reads back as no list
        // at all.
        if (obj.Templates != null) {
            global::System.Collections.Generic.List<string> list = obj.Templates;
            global::System.Collections.Generic.List<string>.Enumerator enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    string item = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(item, writer);
                }
            } finally {
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
        // NextLevels uses the same encoding under tag 6. Order within the list is kept because the
        // reader appends in wire order.
        if (obj.NextLevels != null) {
            global::System.Collections.Generic.List<string> list = obj.NextLevels;
            global::System.Collections.Generic.List<string>.Enumerator enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    string item = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(item, writer);
                }
            } finally {
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
        // PrevLevels uses the same encoding under tag 7.
        if (obj.PrevLevels != null) {
            global::System.Collections.Generic.List<string> list = obj.PrevLevels;
            global::System.Collections.Generic.List<string>.Enumerator enumerator = list.GetEnumerator();
            try {
                while (enumerator.MoveNext()) {
                    string item = enumerator.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
                    ProtoBuf.ProtoWriter.WriteString(item, writer);
                }
            } finally {
                ((global::System.IDisposable)enumerator).Dispose();
            }
        }
        // The template is nested as a length-delimited sub-message under tag 8. Its body is
        // written by the Write overload for LevelTemplateRule. A null TemplateOverride writes no
        // tag 8 at all.
        if (obj.TemplateOverride != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.String, writer);
            ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(obj.TemplateOverride, writer);
            Write(obj.TemplateOverride, writer);
            ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        if (obj.GroupName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.GroupName, writer);
        }
        if (obj.SubGroupName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.SubGroupName, writer);
        }
        // Value 0 is the default and is not written. Values 1 to 3 are written as their own
        // numbers, and any other value reaches ThrowEnumException in the default branch.
        if (obj.ContentType != default(TrollsModel.Rules.LevelContentType)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(11, ProtoBuf.WireType.Variant, writer);
            // The switch maps each accepted value to itself, so its effect is to reject values
            // outside 0 to 3. A ContentType cast from 7, for example, lands in default.
            switch ((int)obj.ContentType) {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.ContentType);
                    break;
            }
        }
        if (obj.NameLocalizationKey != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(12, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.NameLocalizationKey, writer);
        }
        // LevelType accepts 0 to 3 here, as LevelContentType does. The writer and the reader must
        // keep the same ranges.
        if (obj.Type != default(TrollsModel.Rules.LevelType)) {
            // Tag 15 uses wire type Variant, so its header byte is (15 << 3) | 0 = 0x78.
            ProtoBuf.ProtoWriter.WriteFieldHeader(15, ProtoBuf.WireType.Variant, writer);
            switch ((int)obj.Type) {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                    break;
                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                    break;
                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                    break;
                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                    break;
                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj.Type);
                    break;
            }
        }
        {
            // AnalyticsId is written under tag 16 only when it is non-zero. Tags above 15 need a
            // two-byte header.
            int variantLength = obj.AnalyticsId;
            if (variantLength != default(int)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(16, ProtoBuf.WireType.Variant, writer);
                ProtoBuf.ProtoWriter.WriteInt32(variantLength, writer);
            }
        }
        // Tutorial is written under tag 17 only when true, like AlwaysUnlocked.
        if (obj.Tutorial) {
            bool variantLength = obj.Tutorial;
            ProtoBuf.ProtoWriter.WriteFieldHeader(17, ProtoBuf.WireType.Variant, writer);
            ProtoBuf.ProtoWriter.WriteBoolean(variantLength, writer);
        }
    }
    /// <summary>
    /// Follows the same lazy-creation loop as the other readers. Tags without a case, such as 3, 13
    /// and 14, fall to default and are skipped.
    /// </summary>
    private static TrollsModel.Rules.LevelRule Read(TrollsModel.Rules.LevelRule obj, ProtoBuf.ProtoReader reader) {
        int token;
        while ((token = reader.ReadFieldHeader()) > 0) switch (token) {
            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                string name = reader.ReadString();
                // A null result keeps any Name already on the object.
                if (name != null) obj.Name = name;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                bool alwaysUnlocked = obj.AlwaysUnlocked = reader.ReadBoolean();
                continue;
            case 4:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                int powerLevel = obj.PowerLevel = reader.ReadInt32();
                continue;
            case 5:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // Uses the same append-in-place pattern as Entries. Strings from consecutive tag 5
                // records join the existing Templates list, and a new list is assigned only when
                // Templates was null.
                global::System.Collections.Generic.List<string> list = obj.Templates;
                global::System.Collections.Generic.List<string> oldList = list;
                if (list == null) list = new global::System.Collections.Generic.List<string>();
                int fieldNumber = reader.FieldNumber;
                // Each ReadString result is added as it is read, without the null check that the
                // single-string fields apply.
                do list.Add(reader.ReadString()); while (reader.TryReadFieldHeader(fieldNumber));
                if ((object)oldList != (object)list) obj.Templates = list;
                continue;
            case 6:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // Reuses the list local declared in case 5, because all sections of a switch share
                // one scope. The local is assigned here before any use, so case 5 does not need to
                // have run.
                list = obj.NextLevels;
                global::System.Collections.Generic.List<string> oldNextLevels = list;
                if (list == null) list = new global::System.Collections.Generic.List<string>();
                int nextLevelsField = reader.FieldNumber;
                // Collects the consecutive tag 6 records into NextLevels, in wire order.
                do list.Add(reader.ReadString()); while (reader.TryReadFieldHeader(nextLevelsField));
                if ((object)oldNextLevels != (object)list) obj.NextLevels = list;
                continue;
            case 7:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                list = obj.PrevLevels;
                global::System.Collections.Generic.List<string> oldPrevLevels = list;
                if (list == null) list = new global::System.Collections.Generic.List<string>();
                int prevLevelsField = reader.FieldNumber;
                // Collects the consecutive tag 7 records into PrevLevels, in wire order.
                do list.Add(reader.ReadString()); while (reader.TryReadFieldHeader(prevLevelsField));
                if ((object)oldPrevLevels != (object)list) obj.PrevLevels = list;
                continue;
            case 8:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // The current TemplateOverride, which may be null, is handed to the
                // LevelTemplateRule reader inside the tag 8 sub-item.
                TrollsModel.Rules.LevelTemplateRule templateOverride = obj.TemplateOverride;
                ProtoBuf.SubItemToken subItem = ProtoBuf.ProtoReader.StartSubItem(reader);
                TrollsModel.Rules.LevelTemplateRule newTemplateOverride = TrollsSerializer.Read(templateOverride, reader);
                ProtoBuf.ProtoReader.EndSubItem(subItem, reader);
                // The result is stored only when it is non-null, so a null result leaves the
                // property as it was.
                if ((object)newTemplateOverride != null) obj.TemplateOverride = newTemplateOverride;
                continue;
            case 9:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // The name local from case 1 is reused for GroupName. Null again means no change.
                name = reader.ReadString();
                if (name != null) obj.GroupName = name;
                continue;
            case 10:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                name = reader.ReadString();
                if (name != null) obj.SubGroupName = name;
                continue;
            case 11:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // The value is read as a plain int so it can be checked before the cast. Values 0
                // to 3 are accepted. A value of 4, for example, reaches ThrowEnumException with
                // the LevelContentType type. Unlike the writer, this accepts a wire value of 0 and
                // stores it.
                int contentTypeValue = reader.ReadInt32();
                switch (contentTypeValue) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        break;
                    default:
                        reader.ThrowEnumException(typeof(TrollsModel.Rules.LevelContentType), contentTypeValue);
                        break;
                }
                // The cast below runs only after the switch has let the value through.
                TrollsModel.Rules.LevelContentType contentType = (TrollsModel.Rules.LevelContentType)contentTypeValue;
                obj.ContentType = contentType;
                continue;
            case 12:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                name = reader.ReadString();
                if (name != null) obj.NameLocalizationKey = name;
                continue;
            case 15:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // Read as a plain int first, for the same reason as tag 11, and checked against
                // the LevelType range.
                int typeValue = reader.ReadInt32();
                // Only 0 to 3 pass this check.
                switch (typeValue) {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        break;
                    default:
                        reader.ThrowEnumException(typeof(TrollsModel.Rules.LevelType), typeValue);
                        break;
                }
                // Assigned only after the range check above, so no value outside 0 to 3 is stored.
                TrollsModel.Rules.LevelType type = (TrollsModel.Rules.LevelType)typeValue;
                obj.Type = type;
                continue;
            case 16:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                // A wire value of 0 is stored as 0, the same as an absent tag gives on a new
                // instance.
                int analyticsId = obj.AnalyticsId = reader.ReadInt32();
                continue;
            case 17:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                bool tutorial = obj.Tutorial = reader.ReadBoolean();
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
                reader.SkipField();
                continue;
        }
        // A LevelRule with no fields on the wire still comes back as an instance, with null
        // strings and lists, zero ints, false flags and enums at 0.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelRule))), reader);
        return obj;
    }
    /// <summary>
    /// Writes the three strings of a LevelStatRule as tags 1 to 3 and its two floats as fixed
    /// four-byte values under tags 6 and 7. Tags 4 and 5 are not used here, and the reader skips
    /// them.
    /// </summary>
    private static void Write(TrollsModel.Rules.LevelStatRule obj, ProtoBuf.ProtoWriter writer) {
        if ((object)((object)obj).GetType() != (object)typeof(TrollsModel.Rules.LevelStatRule))
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(TrollsModel.Rules.LevelStatRule), ((object)obj).GetType());
        if (obj.Name != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.Name, writer);
        }
        if (obj.NameLocalizationKey != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.NameLocalizationKey, writer);
        }
        if (obj.IconName != null) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, writer);
            ProtoBuf.ProtoWriter.WriteString(obj.IconName, writer);
        }
        {
            float variantLength = obj.OldValue;
            // A float is skipped when it compares equal to 0. That includes -0.0f, because -0.0f
            // == 0.0f, so a negative zero reads back as whatever the target holds, which is 0 for
            // a new instance. NaN compares unequal to 0, so it is written.
            if (variantLength != default(float)) {
                // Fixed32 is wire type 5. OldValue under tag 6 therefore gets the header (6 << 3)
                // | 5 = 0x35, followed by four little-endian bytes.
                ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(variantLength, writer);
            }
        }
        {
            // Value follows the same rule. Value 1.5f writes the header (7 << 3) | 5 = 0x3D and
            // then the four IEEE 754 bytes of 1.5.
            float variantLength = obj.Value;
            if (variantLength != default(float)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Fixed32, writer);
                ProtoBuf.ProtoWriter.WriteSingle(variantLength, writer);
            }
        }
    }
    /// <summary>
    /// Reads the LevelStatRule fields back, using the same lazy-creation and skip-unknown pattern
    /// as the readers above.
    /// </summary>
    private static TrollsModel.Rules.LevelStatRule Read(TrollsModel.Rules.LevelStatRule obj, ProtoBuf.ProtoReader reader) {
        int token;
        while ((token = reader.ReadFieldHeader()) > 0) switch (token) {
            case 1:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
                string name = reader.ReadString();
                // A null string keeps the existing value. The name local is reused for the next
                // two string fields.
                if (name != null) obj.Name = name;
                continue;
            case 2:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
                name = reader.ReadString();
                if (name != null) obj.NameLocalizationKey = name;
                continue;
            case 3:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
                name = reader.ReadString();
                if (name != null) obj.IconName = name;
                continue;
            case 6:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
                // ReadSingle takes the four bytes that follow the tag 6 header.
                float oldValue = obj.OldValue = reader.ReadSingle();
                continue;
            case 7:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
                float value = obj.Value = reader.ReadSingle();
                continue;
            default:
                if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
                reader.SkipField();
                continue;
        }
        // An empty message still returns an instance, with null strings and both floats at 0.
        if (obj == null) ProtoBuf.ProtoReader.NoteObject((object)(obj = (TrollsModel.Rules.LevelStatRule)ProtoBuf.BclHelpers.GetUninitializedObject(typeof(TrollsModel.Rules.LevelStatRule))), reader);
        return obj;
    }
}

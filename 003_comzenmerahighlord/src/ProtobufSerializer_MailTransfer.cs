/*
 * Serialization and deserialization routines for a mail transfer content message, its nested Pair
 * entry and a StorageContent wrapper, written directly against the protobuf-net reader and writer
 * as part of a partial TypeModel. Each Write emits members as numbered fields with a wire type
 * chosen by the C# type, wraps nested messages in StartSubItem/EndSubItem pairs and hands them to
 * the overload for their static type. Each Read loops over field headers, dispatches on the field
 * number, creates its instance lazily on the first field, and returns it even when no field
 * arrived. Optional strings and Pair's typed values are guarded by Specified flags that Read sets
 * whenever the field is seen, and Pair refers to itself through its valuePair list. Fields with no
 * case are kept as extension data on read and appended after the known fields on write, so they
 * survive a round trip.
 */
namespace com.zenmera.highlord
{
	using System;
	using ProtoBuf;
	using ProtoBuf.Meta;
	using System.Collections.Generic;
    
    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Writes the body of one mail transfer content message in ascending field order 1 to 14.
		/// Scalars id, transferType, status and sendtime are written unconditionally, even when
		/// zero. Reference members are skipped when null, and strings also need their Specified
		/// flag. actualValue must not be null because GetType is called on it first. When this
		/// message is nested, the caller opens and closes the sub-item around this call, as the
		/// nested writes in this file do.
		/// </summary>
		private static void Write(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent actualValue, global::ProtoBuf.ProtoWriter writer)
		{
			// An exact type match is required: the fields written here cover only this type's
			// members, so a derived instance raises ThrowUnexpectedSubtype rather than being
			// silently cut down.
			if(((object)actualValue).GetType()!=typeof(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent)) // exact match required
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent), ((object)actualValue).GetType());
			
			{ // id
				long val = actualValue.id;
				// A Variant field holds a varint. WriteInt64 does not zigzag-encode, so a negative
				// id such as -1 takes ten bytes on the wire, while small positive ids take one or
				// two.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
			{ // transferType
				int val = actualValue.transferType;
				// Like the int64 fields, a negative int32 is sign-extended and costs ten bytes.
				// For example, 5 costs one byte.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
			{ // status
				int val = actualValue.status;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
			// A null sub-message writes nothing at all. On read, field 4 is then absent, and
			// sender keeps whatever the target instance already held.
			if(actualValue.sender!=null)
			{ // sender
				global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = actualValue.sender;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
				// StartSubItem begins a length-delimited block and returns a token that EndSubItem
				// uses to finish it with the nested message's length. The three calls must stay
				// paired and in this order, or the surrounding bytes are misframed.
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
				// The overload is chosen at compile time from val's static type, so this goes to
				// the user type's Write, not back into this method.
				Write(val, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// A repeated message is written unpacked: every element gets its own field 5 header.
			// An empty list therefore writes nothing and looks the same as null on the wire. Each
			// element must be non-null, because the element Write calls GetType on it.
			if(actualValue.property!=null)
			{ // property
				global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewReward> list = actualValue.property;
                foreach (global::com.zenmera.highlordserver.proto.view.PBViewReward val in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
					Write(val, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			// A title is written only when titleSpecified is true and title is non-null. A flagged
			// but null title emits no field 6, so a later Read leaves titleSpecified false.
			if(actualValue.titleSpecified)
			{
                if (actualValue.title != null)
                { // title
                    string val = actualValue.title;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
			}
			if(actualValue.contentSpecified)
			{
                if (actualValue.content != null)
                { // content
                    string val = actualValue.content;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
			}
			// Each data entry is a Pair written through the Pair overload below under field 8. A
			// list of three Pairs produces three field 8 blocks in list order.
			if(actualValue.data!=null)
			{ // data
				global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> list = actualValue.data;
                foreach (global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair val in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
					Write(val, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			{ // sendtime
				// sendtime is written even when it is zero, unlike the reference fields, so the
				// reader always gets an explicit value.
				long val = actualValue.sendtime;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
			// attackUser and defenceUser share sender's type but have their own field numbers, 10
			// and 11. This lets the reader route each block to the right member.
			if(actualValue.attackUser!=null)
			{ // attackUser
				global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = actualValue.attackUser;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			if(actualValue.defenceUser!=null)
			{ // defenceUser
				global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = actualValue.defenceUser;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// titleId, contentId and senderName follow the same rule as title: both the flag and a
			// non-null value are needed before the field is emitted.
			if(actualValue.titleIdSpecified)
			{
                if (actualValue.titleId != null)
                { // titleId
                    string val = actualValue.titleId;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
			}
			if(actualValue.contentIdSpecified)
			{
                if (actualValue.contentId != null)
                { // contentId
                    string val = actualValue.contentId;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
			}
			if(actualValue.senderNameSpecified)
			{
                if (actualValue.senderName != null)
                { // senderName
                    string val = actualValue.senderName;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
			}
			// Raw fields kept by an earlier Read for numbers with no case are appended after the
			// known ones, so data this code does not model is written back out.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(actualValue, writer);
		}
		/// <summary>
		/// Reads fields into instance, or into a new object if instance is null, until the current
		/// message or sub-item ends. Scalars and strings overwrite the member. Nested messages are
		/// passed their current value to read into. List fields are read one element per entry. The
		/// result is never null.
		/// </summary>
		private static global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent Read(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent instance, global::ProtoBuf.ProtoReader reader)
		{
			int num;
			// ReadFieldHeader returns 0 at the end of the enclosing sub-item or stream, which ends
			// the loop. Fields may arrive in any order because each header is dispatched on its
			// own.
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num) {
					case 1: // id
						// Every case repeats this guard because any field may be the first one
						// seen. NoteObject registers the new object with the reader as soon as it
						// exists, before its fields are filled in.
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            long v = reader.ReadInt64();
                            // If a scalar field occurs twice, the last value wins. For example, id
                            // 7 followed by id 9 leaves id at 9.
                            instance.id = v;
                        }
						continue;
					case 2: // transferType
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            int v = reader.ReadInt32();
                            instance.transferType = v;
                        }
						continue;
					case 3: // status
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            int v = reader.ReadInt32();
                            instance.status = v;
                        }
						continue;
					case 4: // sender
						{
							if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
							// The existing sender is handed to the nested Read, and the result
							// replaces the member only when it is non-null.
							global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = instance.sender;
							// StartSubItem reads the length prefix and confines the reader to that
							// span. EndSubItem checks that the nested Read consumed the span and
							// restores the outer limit, so the nested Read must stop exactly at
							// the block end.
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							val = Read(val, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if(val!=null) instance.sender = val;
						}
						continue;
					case 5: // property
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
							global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewReward> list = instance.property;
							if (list == null) list = new List<global::com.zenmera.highlordserver.proto.view.PBViewReward>();
	                        // One element is read per pass. TryReadFieldHeader consumes the next
	                        // header only if it is field 5 again, so a run of consecutive entries
	                        // is read in one go, while any other header is left for the outer
	                        // loop.
	                        do
							{
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::com.zenmera.highlordserver.proto.view.PBViewReward timp;
								// The null argument, cast to select the reward overload, makes the
								// nested Read create a fresh element for each entry instead of
								// reusing an existing one.
								list.Add(timp = Read((global::com.zenmera.highlordserver.proto.view.PBViewReward)null, reader));
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(num));
						}
						continue;
					case 6: // title
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            // Only a non-null string is stored, but titleSpecified is set either
                            // way, recording that field 6 was present in the input.
                            string val = reader.ReadString();
                            if (val != null)
                            {
                                instance.title = val;
                            }
                            instance.titleSpecified = true;
                        }
						continue;
					case 7: // content
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            string val = reader.ReadString();
                            if (val != null)
                            {
                                instance.content = val;
                            }
                            instance.contentSpecified = true;
                        }
						continue;
					case 8: // data
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
							global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> list = instance.data;
							if (list == null) list = new List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair>();
	                        // This works like the property loop, but for Pair entries under field
	                        // 8. A fresh Pair is created for each entry.
	                        do
							{
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair timp;
								list.Add(timp = Read((global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair)null, reader));
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(num));
						}
						continue;
					case 9: // sendtime
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            long v = reader.ReadInt64();
                            instance.sendtime = v;
                        }
						continue;
					case 10: // attackUser
						{
							if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
							// This works like sender. The current attackUser is passed down, and
							// only a non-null result is assigned back.
							global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = instance.attackUser;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							val = Read(val, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if(val!=null) instance.attackUser = val;
						}
						continue;
					case 11: // defenceUser
						{
							if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
							global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = instance.defenceUser;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							val = Read(val, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if(val!=null) instance.defenceUser = val;
						}
						continue;
					case 12: // titleId
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            string val = reader.ReadString();
                            if (val != null)
                            {
                                instance.titleId = val;
                            }
                            instance.titleIdSpecified = true;
                        }
						continue;
					case 13: // contentId
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            string val = reader.ReadString();
                            if (val != null)
                            {
                                instance.contentId = val;
                            }
                            instance.contentIdSpecified = true;
                        }
						continue;
					case 14: // senderName
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            string val = reader.ReadString();
                            if (val != null)
                            {
                                instance.senderName = val;
                            }
                            instance.senderNameSpecified = true;
                        }
						continue;
				}
                // This is reached only for a field number with no case above. The unknown field's
                // bytes are stored on the instance through AppendExtensionData, and the matching
                // Write re-emits them.
                if (instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                reader.AppendExtensionData(instance);
			}
            // Empty input, or a sub-item with no fields, still produces a new instance, so callers
            // never receive null.
            if (instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
            return instance;
		}
        
		/// <summary>
		/// Writes one Pair. key is always written, while each typed value (int, long, double,
		/// float, string) needs its own Specified flag, so a Pair can carry any combination of
		/// them. Nested messages and lists are written when non-null. Field numbers 12 to 14 are
		/// not used by this type; if they appear on input, Read stores them as extension data.
		/// </summary>
		private static void Write(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair actualValue, global::ProtoBuf.ProtoWriter writer)
		{
			if(((object)actualValue).GetType()!=typeof(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair)) // exact match required
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair), ((object)actualValue).GetType());
			
			{ // key
				int val = actualValue.key;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
			// Specified flags let a value of zero be sent deliberately. For example, valueInt 0
			// with valueIntSpecified true writes field 2 with value 0, while the flag alone being
			// false writes nothing.
			if(actualValue.valueIntSpecified)
			{
				int val = actualValue.valueInt;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
			}
			if(actualValue.valueLongSpecified)
			{
				long val = actualValue.valueLong;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
				global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
			}
			if(actualValue.valueDoubleSpecified)
			{
				double val = actualValue.valueDouble;
				// A double uses Fixed64: always eight bytes of IEEE 754 bits, regardless of
				// magnitude.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed64, writer);
				global::ProtoBuf.ProtoWriter.WriteDouble(val, writer);
			}
			if(actualValue.valueFloatSpecified)
			{
				float val = actualValue.valueFloat;
				// A float uses Fixed32: always four bytes of IEEE 754 single-precision bits.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Fixed32, writer);
				global::ProtoBuf.ProtoWriter.WriteSingle(val, writer);
			}
			if(actualValue.valueStringSpecified)
			{
                // The string follows the same rule as the message strings: both the flag and a
                // non-null value are needed before field 6 is emitted.
                if (actualValue.valueString != null)
                { // valueString
                    string val = actualValue.valueString;
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.ProtoWriter.WriteString(val, writer);
                }
			}
			// Ints are written unpacked, with one field 7 header and varint per element. Read
			// accepts both this form and the packed form.
			if(actualValue.valueIntArray!=null)
			{ // valueIntArray
				global::System.Collections.Generic.List<int> list = actualValue.valueIntArray;
                foreach (int val in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
					global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
				}
			}
			if(actualValue.summary!=null)
			{ // summary
				global::com.zenmera.highlordserver.proto.view.PBBattleSummaryMessage val = actualValue.summary;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			if(actualValue.playback!=null)
			{ // playback
				// playback comes from another namespace but is framed like the other nested
				// messages and written by its own Write overload.
				global::VALRORIO.Data.PlaybackData val = actualValue.playback;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// reward uses field 10 and the same one-block-per-element encoding as property does in
			// the outer message.
			if(actualValue.reward!=null)
			{ // reward
				global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewReward> list = actualValue.reward;
                foreach (global::com.zenmera.highlordserver.proto.view.PBViewReward val in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
					Write(val, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			if(actualValue.userSimpleView!=null)
			{ // userSimpleView
				global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = actualValue.userSimpleView;
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, writer);
				global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
				Write(val, writer);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
			}
			// valuePair makes Pair recursive: each element is written by this same method under
			// field 15, so the recursion depth follows the nesting of the data.
			if(actualValue.valuePair!=null)
			{ // valuePair
				global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> list = actualValue.valuePair;
                foreach (global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair val in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
					Write(val, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			global::ProtoBuf.ProtoWriter.AppendExtensionData(actualValue, writer);
		}
		/// <summary>
		/// Mirrors the Pair Write: it reads fields into instance, or a new Pair, until the block
		/// ends. Each typed value sets its Specified flag, so a Pair read from the wire writes the
		/// same fields back.
		/// </summary>
		private static global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair Read(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair instance, global::ProtoBuf.ProtoReader reader)
		{
			int num;
			while ((num = reader.ReadFieldHeader()) > 0)
			{
				switch (num) {
					case 1: // key
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            int v = reader.ReadInt32();
                            instance.key = v;
                        }
						continue;
					case 2: // valueInt
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            int v = reader.ReadInt32();
                            // Setting valueIntSpecified together with the value means a received 0
                            // still counts as present and is written again on the next
                            // serialization.
                            instance.valueInt = v; instance.valueIntSpecified = true;
                        }
						continue;
					case 3: // valueLong
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            long v = reader.ReadInt64();
                            instance.valueLong = v; instance.valueLongSpecified = true;
                        }
						continue;
					case 4: // valueDouble
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            double v = reader.ReadDouble();
                            instance.valueDouble = v; instance.valueDoubleSpecified = true;
                        }
						continue;
					case 5: // valueFloat
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            float v = reader.ReadSingle();
                            instance.valueFloat = v; instance.valueFloatSpecified = true;
                        }
						continue;
					case 6: // valueString
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
                            string val = reader.ReadString();
                            if (val != null)
                            {
                                instance.valueString = val;
                            }
                            instance.valueStringSpecified = true;
                        }
						continue;
					case 7: // valueIntArray
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
							global::System.Collections.Generic.List<int> list = instance.valueIntArray;
							if (list == null) list = new List<int>();
							// Both encodings are accepted. A String wire type means a packed
							// block: one length prefix followed by varints, read until HasSubValue
							// reports the block end. Otherwise each element is a separate varint
							// field, read as a run like the message lists. For example, packed
							// bytes 0x3A 0x03 0x01 0x02 0x03 and unpacked bytes 0x38 0x01 0x38
							// 0x02 0x38 0x03 both yield 1, 2, 3.
							if (reader.WireType == global::ProtoBuf.WireType.String)
	                        {
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								// HasSubValue returns false once the packed span is used up, so
								// the loop reads exactly as many varints as the length prefix
								// covers.
								while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
								{
									int timp;
									list.Add(timp = reader.ReadInt32());
								}
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							} else
							do
							{
								int timp;
								list.Add(timp = reader.ReadInt32());
							} while (reader.TryReadFieldHeader(num));
						}
						continue;
					case 8: // summary
						{
							if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
							// The current summary is passed to the nested Read, and a non-null
							// result replaces it.
							global::com.zenmera.highlordserver.proto.view.PBBattleSummaryMessage val = instance.summary;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							val = Read(val, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if(val!=null) instance.summary = val;
						}
						continue;
					case 9: // playback
						{
							if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
							// playback is read like summary: its existing value is passed down,
							// and only a non-null result is stored.
							global::VALRORIO.Data.PlaybackData val = instance.playback;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							val = Read(val, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if(val!=null) instance.playback = val;
						}
						continue;
					case 10: // reward
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
							global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewReward> list = instance.reward;
							if (list == null) list = new List<global::com.zenmera.highlordserver.proto.view.PBViewReward>();
	                        do
							{
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::com.zenmera.highlordserver.proto.view.PBViewReward timp;
								list.Add(timp = Read((global::com.zenmera.highlordserver.proto.view.PBViewReward)null, reader));
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(num));
						}
						continue;
					case 11: // userSimpleView
						{
							if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
							global::com.zenmera.highlordserver.proto.view.PBViewUserSimple val = instance.userSimpleView;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
							val = Read(val, reader);
							global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							if(val!=null) instance.userSimpleView = val;
						}
						continue;
					case 15: // valuePair
						// Field 15 recurses into this same Read with a null instance for every
						// entry, so each nested Pair is a new object.
						if(instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
						{
							global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> list = instance.valuePair;
							if (list == null) list = new List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair>();
	                        do
							{
								global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
								global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair timp;
								list.Add(timp = Read((global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair)null, reader));
								global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
							} while (reader.TryReadFieldHeader(num));
						}
						continue;
				}
                // As in the outer message, an unmatched field number is kept as extension data
                // rather than being dropped.
                if (instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
                reader.AppendExtensionData(instance);
			}
            // A Pair block with no fields still returns a new Pair, with key at its default value
            // and every Specified flag false.
            if (instance == null) { instance = new global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair(); global::ProtoBuf.ProtoReader.NoteObject(instance, reader); }
            return instance;
		}
        
		/// <summary>
		/// Writes a StorageContent, whose only modelled member is a list of Pair entries under
		/// field 1. The same exact-type rule as the other Write methods applies.
		/// </summary>
		private static void Write(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.StorageContent actualValue, global::ProtoBuf.ProtoWriter writer)
		{
			if(((object)actualValue).GetType()!=typeof(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.StorageContent)) // exact match required
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.StorageContent), ((object)actualValue).GetType());
			
			// A null or empty data list emits no field 1, so an empty StorageContent writes only
			// its extension data, which may be nothing.
			if(actualValue.data!=null)
			{ // data
				global::System.Collections.Generic.List<global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair> list = actualValue.data;
                foreach (global::com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair val in list)
				{
					global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
					global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoWriter.StartSubItem(val, writer);
					Write(val, writer);
					global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
				}
			}
			// Unknown fields kept on the object are re-emitted after the Pair list.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(actualValue, writer);
		}
	}
}

/*
 * Turns several configuration message types to and from the protobuf wire format through static
 * Write and Read pairs on a protobuf-net TypeModel. A Write method rejects subclasses and then
 * emits only fields whose matching Specified flag is true, in ascending field-number order:
 * integers and booleans as varints, strings as length-delimited values. After the known fields it
 * appends any stored extension data. A Read method loops over field headers and creates its
 * instance lazily on the first field, registering it with the reader. It copies each value in and
 * sets the matching Specified flag, so a later Write emits the same fields. Field numbers not
 * listed in a switch are kept as extension data rather than dropped, and an empty message still
 * yields a new, empty instance.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
namespace com.zenmera.highlord
{
	public sealed partial class ProtobufSerializer : TypeModel
	{
		/// <summary>
		/// Merges a PBGoldenMineConf message into the given instance, which may be null, and
		/// returns the instance that received the data; field numbers 1 to 4 each carry one Int32
		/// value.
		/// </summary>
		private static com.zenmera.highlordserver.proto.config.PBGoldenMineConf Read(com.zenmera.highlordserver.proto.config.PBGoldenMineConf instance, ProtoBuf.ProtoReader reader)
		{
			int field;
			// ReadFieldHeader returns the next field number and a value of zero or less at the end
			// of the message, which ends the loop; the wire type that came with the header is used
			// by the ReadInt32 calls below.
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
					{
						// The instance is created only when the first field arrives, and
						// NoteObject registers the new object with the reader right after
						// construction and before any value is read into it.
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGoldenMineConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// If the same field number appears twice in the stream, the later value
						// overwrites the earlier one; for example, field 1 read as 3 and then 7
						// leaves level at 7.
						instance.level = reader.ReadInt32();
						// Setting the Specified flag is what makes a Write emit this field again;
						// without it the value would be read but silently lost on the next Write.
						instance.levelSpecified = true;
						// continue jumps straight to the next header, so known fields never reach
						// the extension-data handling below the switch.
						continue;
					}
					case 2:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGoldenMineConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.productionPerHour = reader.ReadInt32();
						instance.productionPerHourSpecified = true;
						continue;
					}
					case 3:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGoldenMineConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.storage = reader.ReadInt32();
						instance.storageSpecified = true;
						continue;
					}
					case 4:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGoldenMineConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.minHarvestScale = reader.ReadInt32();
						instance.minHarvestScaleSpecified = true;
						continue;
					}
				}
				// Only field numbers without a case reach this point, for example field 9 here;
				// the instance is still created first because the unknown data needs an object to
				// attach to.
				bool flag2 = instance == null;
				if (flag2)
				{
					instance = new com.zenmera.highlordserver.proto.config.PBGoldenMineConf();
					ProtoBuf.ProtoReader.NoteObject(instance, reader);
				}
				// The raw unknown field is stored on the instance so that a Write can append it
				// back after the known fields.
				reader.AppendExtensionData(instance);
			}
			// When the message has no fields the loop body never runs; a null argument still
			// becomes a fresh default instance rather than null, and a non-null argument is
			// returned unchanged.
			bool flag3 = instance == null;
			if (flag3)
			{
				instance = new com.zenmera.highlordserver.proto.config.PBGoldenMineConf();
				ProtoBuf.ProtoReader.NoteObject(instance, reader);
			}
			return instance;
		}
		/// <summary>
		/// Serializes a PBGuideConf whose fields 1 to 5 are Int32, field 6 is a Boolean and field 7
		/// is a string; instance must not be null, since GetType is called on it first.
		/// </summary>
		private static void Write(com.zenmera.highlordserver.proto.config.PBGuideConf instance, ProtoBuf.ProtoWriter writer)
		{
			// Only the exact type is accepted: a subclass would carry members this method does not
			// know about, so ThrowUnexpectedSubtype raises an error before any bytes are written.
			bool flag = instance.GetType() != typeof(com.zenmera.highlordserver.proto.config.PBGuideConf);
			if (flag)
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(com.zenmera.highlordserver.proto.config.PBGuideConf), instance.GetType());
			}
			// The Specified flag, not the value, decides output: gid 0 with gidSpecified true is
			// written as field 1 with value 0, while gid 42 with gidSpecified false writes
			// nothing.
			bool gidSpecified = instance.gidSpecified;
			if (gidSpecified)
			{
				int gid = instance.gid;
				// Field 1 with the varint wire type encodes as the single tag byte 0x08, followed
				// by the varint-encoded value.
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				// WriteInt32 follows the protobuf int32 rule, so a small positive value such as 5
				// takes one byte while any negative value takes ten bytes.
				ProtoBuf.ProtoWriter.WriteInt32(gid, writer);
			}
			bool stepNumSpecified = instance.stepNumSpecified;
			if (stepNumSpecified)
			{
				int stepNum = instance.stepNum;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(stepNum, writer);
			}
			bool actionTypeSpecified = instance.actionTypeSpecified;
			if (actionTypeSpecified)
			{
				int actionType = instance.actionType;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(actionType, writer);
			}
			bool levelSpecified = instance.levelSpecified;
			if (levelSpecified)
			{
				int level = instance.level;
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(level, writer);
			}
			bool preGidSpecified = instance.preGidSpecified;
			if (preGidSpecified)
			{
				int preGid = instance.preGid;
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(preGid, writer);
			}
			bool isForceSpecified = instance.isForceSpecified;
			if (isForceSpecified)
			{
				// Booleans share the varint wire type and are written as 0 or 1.
				bool isForce = instance.isForce;
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(isForce, writer);
			}
			bool popTextSpecified = instance.popTextSpecified;
			if (popTextSpecified)
			{
				string popText = instance.popText;
				// A string flagged as specified but still null produces no output at all, not even
				// the header, because a length-delimited header needs a payload after it.
				bool flag2 = popText != null;
				if (flag2)
				{
					// The String wire type marks a length-delimited field: a varint byte count
					// followed by the UTF-8 bytes of popText.
					ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(popText, writer);
				}
			}
			// Unknown fields collected by the matching Read go out last, after every known field,
			// whatever their field numbers.
			ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
		}
		/// <summary>
		/// Merges a PBGuideConf message into instance with the same loop as the other Read methods,
		/// mapping field numbers 1 to 7 onto the members that Write emits.
		/// </summary>
		private static com.zenmera.highlordserver.proto.config.PBGuideConf Read(com.zenmera.highlordserver.proto.config.PBGuideConf instance, ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.gid = reader.ReadInt32();
						instance.gidSpecified = true;
						continue;
					}
					case 2:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.stepNum = reader.ReadInt32();
						instance.stepNumSpecified = true;
						continue;
					}
					case 3:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.actionType = reader.ReadInt32();
						instance.actionTypeSpecified = true;
						continue;
					}
					case 4:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.level = reader.ReadInt32();
						instance.levelSpecified = true;
						continue;
					}
					case 5:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.preGid = reader.ReadInt32();
						instance.preGidSpecified = true;
						continue;
					}
					case 6:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// ReadBoolean consumes the varint written by WriteBoolean for field 6.
						instance.isForce = reader.ReadBoolean();
						instance.isForceSpecified = true;
						continue;
					}
					case 7:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// A null string does not replace popText, so any earlier value stays in
						// place, yet popTextSpecified is set either way.
						string value = reader.ReadString();
						bool hasValue = value != null;
						if (hasValue)
						{
							instance.popText = value;
						}
						// The flag is set even when no new text was stored, so a later Write only
						// sends field 7 if popText is not null at that time.
						instance.popTextSpecified = true;
						continue;
					}
				}
				// Field numbers above 7 or otherwise unlisted take this path and are kept as
				// extension data.
				bool flag2 = instance == null;
				if (flag2)
				{
					instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
					ProtoBuf.ProtoReader.NoteObject(instance, reader);
				}
				reader.AppendExtensionData(instance);
			}
			// Empty input returns a new PBGuideConf with every Specified flag false, so writing it
			// back produces only extension data, if there is any.
			bool flag3 = instance == null;
			if (flag3)
			{
				instance = new com.zenmera.highlordserver.proto.config.PBGuideConf();
				ProtoBuf.ProtoReader.NoteObject(instance, reader);
			}
			return instance;
		}
		/// <summary>
		/// Serializes a PBGuideDetailConf: ten fields in number order, with field 5 as the only
		/// string and fields 8 and 9 as booleans.
		/// </summary>
		private static void Write(com.zenmera.highlordserver.proto.config.PBGuideDetailConf instance, ProtoBuf.ProtoWriter writer)
		{
			// Exact-type check, as in the other Write methods; a derived class is rejected before
			// output starts.
			bool flag = instance.GetType() != typeof(com.zenmera.highlordserver.proto.config.PBGuideDetailConf);
			if (flag)
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(com.zenmera.highlordserver.proto.config.PBGuideDetailConf), instance.GetType());
			}
			// Each block below writes one field only when its Specified flag is true, so a partly
			// filled object produces a short message, such as only fields 1 and 2.
			bool guideGidSpecified = instance.guideGidSpecified;
			if (guideGidSpecified)
			{
				int guideGid = instance.guideGid;
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(guideGid, writer);
			}
			bool stepSpecified = instance.stepSpecified;
			if (stepSpecified)
			{
				int step = instance.step;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(step, writer);
			}
			bool textXPosSpecified = instance.textXPosSpecified;
			if (textXPosSpecified)
			{
				int textXPos = instance.textXPos;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(textXPos, writer);
			}
			bool textYPosSpecified = instance.textYPosSpecified;
			if (textYPosSpecified)
			{
				int textYPos = instance.textYPos;
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(textYPos, writer);
			}
			bool textSpecified = instance.textSpecified;
			if (textSpecified)
			{
				string text = instance.text;
				// Field 5 is skipped entirely when text is null, even if textSpecified is true.
				bool flag2 = text != null;
				if (flag2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(text, writer);
				}
			}
			bool modelXSpecified = instance.modelXSpecified;
			if (modelXSpecified)
			{
				int modelX = instance.modelX;
				ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(modelX, writer);
			}
			bool modelYSpecified = instance.modelYSpecified;
			if (modelYSpecified)
			{
				int modelY = instance.modelY;
				ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(modelY, writer);
			}
			bool disModelSpecified = instance.disModelSpecified;
			if (disModelSpecified)
			{
				// disModel and disText are written as varints with the values 0 or 1, using the
				// field numbers 8 and 9.
				bool disModel = instance.disModel;
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(disModel, writer);
			}
			bool disTextSpecified = instance.disTextSpecified;
			if (disTextSpecified)
			{
				bool disText = instance.disText;
				ProtoBuf.ProtoWriter.WriteFieldHeader(9, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteBoolean(disText, writer);
			}
			bool scenarioIdSpecified = instance.scenarioIdSpecified;
			if (scenarioIdSpecified)
			{
				int scenarioId = instance.scenarioId;
				// Field 10 does not fit the short tag form: its tag is 10 shifted left by 3, which
				// is 80 and fits in one varint byte, so it is still written as a single tag byte.
				ProtoBuf.ProtoWriter.WriteFieldHeader(10, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(scenarioId, writer);
			}
			// Unknown fields kept on this instance by an earlier Read follow field 10 here.
			ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
		}
		/// <summary>
		/// Fills a PBGuideDetailConf from the reader, handling field numbers 1 to 10 and keeping
		/// any other number as extension data.
		/// </summary>
		private static com.zenmera.highlordserver.proto.config.PBGuideDetailConf Read(com.zenmera.highlordserver.proto.config.PBGuideDetailConf instance, ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.guideGid = reader.ReadInt32();
						instance.guideGidSpecified = true;
						continue;
					}
					case 2:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.step = reader.ReadInt32();
						instance.stepSpecified = true;
						continue;
					}
					case 3:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.textXPos = reader.ReadInt32();
						instance.textXPosSpecified = true;
						continue;
					}
					case 4:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.textYPos = reader.ReadInt32();
						instance.textYPosSpecified = true;
						continue;
					}
					case 5:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// As with the other string fields, text changes only when a non-null
						// string was read, while textSpecified becomes true regardless.
						string value = reader.ReadString();
						bool hasValue = value != null;
						if (hasValue)
						{
							instance.text = value;
						}
						instance.textSpecified = true;
						continue;
					}
					case 6:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.modelX = reader.ReadInt32();
						instance.modelXSpecified = true;
						continue;
					}
					case 7:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.modelY = reader.ReadInt32();
						instance.modelYSpecified = true;
						continue;
					}
					case 8:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// Fields 8 and 9 are decoded with ReadBoolean, mirroring the WriteBoolean
						// calls in the matching Write.
						instance.disModel = reader.ReadBoolean();
						instance.disModelSpecified = true;
						continue;
					}
					case 9:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.disText = reader.ReadBoolean();
						instance.disTextSpecified = true;
						continue;
					}
					case 10:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// scenarioId is read as a plain Int32, so negative values written with
						// WriteInt32 come back with their sign.
						instance.scenarioId = reader.ReadInt32();
						instance.scenarioIdSpecified = true;
						continue;
					}
				}
				// Reached only for field numbers outside 1 to 10; the unknown value is saved
				// through AppendExtensionData once the instance exists.
				bool flag2 = instance == null;
				if (flag2)
				{
					instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
					ProtoBuf.ProtoReader.NoteObject(instance, reader);
				}
				reader.AppendExtensionData(instance);
			}
			// A message with no fields, or only a zero-length payload, still yields a non-null
			// PBGuideDetailConf.
			bool flag3 = instance == null;
			if (flag3)
			{
				instance = new com.zenmera.highlordserver.proto.config.PBGuideDetailConf();
				ProtoBuf.ProtoReader.NoteObject(instance, reader);
			}
			return instance;
		}
		/// <summary>
		/// Serializes a PBHeroArtifactConf: Int32 fields 1 to 5 and 8, and string fields 6 and 7,
		/// again after rejecting subclasses.
		/// </summary>
		private static void Write(com.zenmera.highlordserver.proto.config.PBHeroArtifactConf instance, ProtoBuf.ProtoWriter writer)
		{
			bool flag = instance.GetType() != typeof(com.zenmera.highlordserver.proto.config.PBHeroArtifactConf);
			if (flag)
			{
				TypeModel.ThrowUnexpectedSubtype(typeof(com.zenmera.highlordserver.proto.config.PBHeroArtifactConf), instance.GetType());
			}
			bool gidSpecified = instance.gidSpecified;
			if (gidSpecified)
			{
				int gid = instance.gid;
				ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(gid, writer);
			}
			bool heroIdSpecified = instance.heroIdSpecified;
			if (heroIdSpecified)
			{
				int heroId = instance.heroId;
				ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(heroId, writer);
			}
			bool itemIdSpecified = instance.itemIdSpecified;
			if (itemIdSpecified)
			{
				int itemId = instance.itemId;
				ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(itemId, writer);
			}
			bool heroSkillIdSpecified = instance.heroSkillIdSpecified;
			if (heroSkillIdSpecified)
			{
				int heroSkillId = instance.heroSkillId;
				ProtoBuf.ProtoWriter.WriteFieldHeader(4, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(heroSkillId, writer);
			}
			bool itemSkillIdSpecified = instance.itemSkillIdSpecified;
			if (itemSkillIdSpecified)
			{
				int itemSkillId = instance.itemSkillId;
				ProtoBuf.ProtoWriter.WriteFieldHeader(5, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(itemSkillId, writer);
			}
			bool nameIdSpecified = instance.nameIdSpecified;
			if (nameIdSpecified)
			{
				string nameId = instance.nameId;
				// Each string block declares its own local flag2 inside its own if block, so the
				// repeated name does not clash between field 6 and field 7.
				bool flag2 = nameId != null;
				if (flag2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(6, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(nameId, writer);
				}
			}
			bool discriptionIdSpecified = instance.discriptionIdSpecified;
			if (discriptionIdSpecified)
			{
				string discriptionId = instance.discriptionId;
				// discriptionId follows the same null rule as nameId: it is written only when it
				// is both flagged and non-null.
				bool flag2 = discriptionId != null;
				if (flag2)
				{
					ProtoBuf.ProtoWriter.WriteFieldHeader(7, ProtoBuf.WireType.String, writer);
					ProtoBuf.ProtoWriter.WriteString(discriptionId, writer);
				}
			}
			bool itemExtraPassiveSkillIdSpecified = instance.itemExtraPassiveSkillIdSpecified;
			if (itemExtraPassiveSkillIdSpecified)
			{
				int itemExtraPassiveSkillId = instance.itemExtraPassiveSkillId;
				// Field 8 comes after the two strings in the output because fields are written
				// strictly in number order, not grouped by type.
				ProtoBuf.ProtoWriter.WriteFieldHeader(8, ProtoBuf.WireType.Variant, writer);
				ProtoBuf.ProtoWriter.WriteInt32(itemExtraPassiveSkillId, writer);
			}
			// Extension data gathered by the matching Read is written after field 8.
			ProtoBuf.ProtoWriter.AppendExtensionData(instance, writer);
		}
		/// <summary>
		/// Reads a PBHeroArtifactConf message, mapping field numbers 1 to 8 back onto the members
		/// used by the matching Write.
		/// </summary>
		private static com.zenmera.highlordserver.proto.config.PBHeroArtifactConf Read(com.zenmera.highlordserver.proto.config.PBHeroArtifactConf instance, ProtoBuf.ProtoReader reader)
		{
			int field;
			while ((field = reader.ReadFieldHeader()) > 0)
			{
				switch (field)
				{
					case 1:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.gid = reader.ReadInt32();
						instance.gidSpecified = true;
						continue;
					}
					case 2:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.heroId = reader.ReadInt32();
						instance.heroIdSpecified = true;
						continue;
					}
					case 3:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.itemId = reader.ReadInt32();
						instance.itemIdSpecified = true;
						continue;
					}
					case 4:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.heroSkillId = reader.ReadInt32();
						instance.heroSkillIdSpecified = true;
						continue;
					}
					case 5:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						instance.itemSkillId = reader.ReadInt32();
						instance.itemSkillIdSpecified = true;
						continue;
					}
					case 6:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// A null result leaves any earlier nameId in place, but nameIdSpecified is
						// still set to true.
						string value = reader.ReadString();
						bool hasValue = value != null;
						if (hasValue)
						{
							instance.nameId = value;
						}
						instance.nameIdSpecified = true;
						continue;
					}
					case 7:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// Same handling for field 7: only a non-null string replaces
						// discriptionId.
						string value = reader.ReadString();
						bool hasValue = value != null;
						if (hasValue)
						{
							instance.discriptionId = value;
						}
						instance.discriptionIdSpecified = true;
						continue;
					}
					case 8:
					{
						bool flag = instance == null;
						if (flag)
						{
							instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
							ProtoBuf.ProtoReader.NoteObject(instance, reader);
						}
						// Field 8 is an ordinary Int32 varint, read exactly like fields 1 to 5.
						instance.itemExtraPassiveSkillId = reader.ReadInt32();
						instance.itemExtraPassiveSkillIdSpecified = true;
						continue;
					}
				}
				// Field numbers 9 and above, or any other number without a case, end up here and
				// are kept for a later Write.
				bool flag2 = instance == null;
				if (flag2)
				{
					instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
					ProtoBuf.ProtoReader.NoteObject(instance, reader);
				}
				reader.AppendExtensionData(instance);
			}
			// The final null check means a caller that passed null always gets an object back,
			// even when the stream held no fields.
			bool flag3 = instance == null;
			if (flag3)
			{
				instance = new com.zenmera.highlordserver.proto.config.PBHeroArtifactConf();
				ProtoBuf.ProtoReader.NoteObject(instance, reader);
			}
			return instance;
		}
	}
}

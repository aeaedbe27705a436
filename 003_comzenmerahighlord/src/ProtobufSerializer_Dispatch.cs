namespace com.zenmera.highlord
{
	using System;
	using System.IO;
	using System.Collections.Generic;
	using ProtoBuf;
	using ProtoBuf.Meta;

	/// <summary>
	/// The dispatch of the model. The seven types this class has hand-written Read/Write for go
	/// through those; every other registered type is handed to protobuf-net's attribute-driven
	/// runtime model (RuntimeTypeModel.Default), so its [ProtoMember] numbers are its wire format.
	/// A type missing from knownTypes is not serialized at all.
	/// </summary>
	public sealed partial class ProtobufSerializer : TypeModel
	{
		/// <summary>Type to key; filled by the static constructor in ProtobufSerializer_KnownTypes.cs.</summary>
		private static readonly Dictionary<Type, int> knownTypes;
		/// <summary>Key to type, the reverse of knownTypes; built on first use.</summary>
		private static Type[] keyTypes;

		/// <summary>Returns -1 for a type that is not registered, which the base class refuses.</summary>
		protected override int GetKeyImpl(Type key)
		{
			int value;
			if (knownTypes.TryGetValue(key, out value))
				return value;
			return -1;
		}

		protected override void Serialize(int key, object value, ProtoWriter dest)
		{
			switch (key)
			{
				case 54: Write((com.zenmera.highlordserver.proto.config.PBGuideConf)value, dest); return;
				case 55: Write((com.zenmera.highlordserver.proto.config.PBGuideDetailConf)value, dest); return;
				case 56: Write((com.zenmera.highlordserver.proto.config.PBHeroArtifactConf)value, dest); return;
				case 497: Write((com.zenmera.highlordserver.proto.view.PBViewMailTransferContent)value, dest); return;
				case 498: Write((com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair)value, dest); return;
				case 499: Write((com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.StorageContent)value, dest); return;
				default: Write(value, dest); return;
			}
		}

		protected override object Deserialize(int key, object value, ProtoReader source)
		{
			switch (key)
			{
				case 53: return Read((com.zenmera.highlordserver.proto.config.PBGoldenMineConf)value, source);
				case 54: return Read((com.zenmera.highlordserver.proto.config.PBGuideConf)value, source);
				case 55: return Read((com.zenmera.highlordserver.proto.config.PBGuideDetailConf)value, source);
				case 56: return Read((com.zenmera.highlordserver.proto.config.PBHeroArtifactConf)value, source);
				case 497: return Read((com.zenmera.highlordserver.proto.view.PBViewMailTransferContent)value, source);
				case 498: return Read((com.zenmera.highlordserver.proto.view.PBViewMailTransferContent.Pair)value, source);
				default: return ReadByModel(KeyType(key), value, source);
			}
		}

		private static Type KeyType(int key)
		{
			Type[] types = keyTypes;
			if (types == null)
			{
				types = new Type[knownTypes.Count];
				foreach (KeyValuePair<Type, int> pair in knownTypes)
					types[pair.Value] = pair.Key;
				keyTypes = types;
			}
			return types[key];
		}

		// The four types the mail layout names without a Read of their own (PBViewUserSimple,
		// PBViewReward, PBBattleSummaryMessage, PlaybackData) go through the runtime model as well.
		private static T Read<T>(T value, ProtoReader reader) where T : class
		{
			return (T)ReadByModel(typeof(T), value, reader);
		}

		/// <summary>
		/// The runtime model cannot write into a writer it did not open (it throws "The writer is in
		/// an incomplete state"), so the value is written to its own buffer and the bytes are copied
		/// in as extension data: they are the message's fields, with no length or header of their own.
		/// The types without a Write of their own, the mail layout's included, come here.
		/// </summary>
		private static void Write(object value, ProtoWriter writer)
		{
			FieldBuffer buffer = new FieldBuffer();
			IExtension extension = ((IExtensible)buffer).GetExtensionObject(true);
			Stream stream = extension.BeginAppend();
			RuntimeTypeModel.Default.Serialize(stream, value);
			extension.EndAppend(stream, true);
			ProtoWriter.AppendExtensionData(buffer, writer);
		}

		/// <summary>
		/// Collects every field up to the end of the current message (or sub-item) and lets the
		/// runtime model read them into value. An empty message still gives a new instance.
		/// </summary>
		private static object ReadByModel(Type type, object value, ProtoReader reader)
		{
			FieldBuffer buffer = new FieldBuffer();
			while (reader.ReadFieldHeader() > 0)
				reader.AppendExtensionData(buffer);
			IExtension extension = ((IExtensible)buffer).GetExtensionObject(true);
			Stream stream = extension.BeginQuery();
			value = RuntimeTypeModel.Default.Deserialize(stream, value, type);
			extension.EndQuery(stream);
			return value;
		}

		/// <summary>Holds raw field bytes on their way between this model and the runtime one.</summary>
		private sealed class FieldBuffer : Extensible
		{
		}
	}
}

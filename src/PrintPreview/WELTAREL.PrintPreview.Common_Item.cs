/*
 * One key/value string pair as a protobuf-net message, key as field 1 and value as field 2, both
 * marked required; unknown fields go to an extension object.
 */
#region Using directives

using System;
using System.Xml.Serialization;


using ProtoBuf;


#endregion

namespace PrintPreview
{
	[Serializable]
	[ProtoContract(Name = "Item")]
	public class Item : IExtensible
	{
		private string _key;

		private string _value;

		private IExtension extensionObject;

		public Item()
		{
		}

		[ProtoMember(1, IsRequired = true, Name = "key", DataFormat = DataFormat.Default)]
		public string key
		{
			get
			{
				return _key;
			}
			set
			{
				_key = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = "value", DataFormat = DataFormat.Default)]
		public string value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		/// <summary>
		/// The extension store is created only when createIfMissing is true; otherwise null can
		/// come back.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

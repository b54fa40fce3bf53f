/*
 * A named group of Item pairs for protobuf-net: name is required field 1 and items are repeated
 * field 2, with unknown fields kept in an extension object.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;


using ProtoBuf;


#endregion

namespace PrintPreview
{
	[Serializable]
	[ProtoContract(Name = "Section")]
	public class Section : IExtensible
	{
		private string _name;

		private List<Item> _item = new List<Item>();

		private IExtension extensionObject;

		public Section()
		{
		}

		[ProtoMember(1, IsRequired = true, Name = "name", DataFormat = DataFormat.Default)]
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		[ProtoMember(2, Name = "item", DataFormat = DataFormat.Default)]
		public List<Item> item
		{
			// No setter; deserialization and callers add to the list created with the object
			// rather than replacing it.
			get
			{
				return _item;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

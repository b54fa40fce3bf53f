/*
 * Top-level protobuf-net message for INI-style data: a list of Section entries as field 1, with
 * unknown fields kept in an extension object.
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
	[ProtoContract(Name = "Ini")]
	public class Ini : IExtensible
	{
		private List<Section> _section = new List<Section>();

		private IExtension extensionObject;

		public Ini()
		{
		}

		[ProtoMember(1, Name = "section", DataFormat = DataFormat.Default)]
		public List<Section> section
		{
			// No setter; callers and the deserializer fill the list created with the object.
			get
			{
				return _section;
			}
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

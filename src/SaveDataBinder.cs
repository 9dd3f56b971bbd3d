using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

// Lets a save file make only the types that a SaveData holds, so an edited file can't make any other.
public class SaveDataBinder : SerializationBinder
{
	private static readonly Type[] saveDataTypes =
	{
		typeof(SaveData), typeof(Savekey), EqualityComparer<Savekey>.Default.GetType(),
		typeof(Dictionary<Savekey, bool>), typeof(Dictionary<Savekey, int>), typeof(Dictionary<Savekey, float>),
		typeof(KeyValuePair<Savekey, bool>), typeof(KeyValuePair<Savekey, int>), typeof(KeyValuePair<Savekey, float>)
	};

	public override Type BindToType(string assemblyName, string typeName)
	{
		Type type = Type.GetType(typeName + ", " + assemblyName);
		if (Array.IndexOf(saveDataTypes, type) < 0)
			throw new SerializationException("A save file may not hold the type: " + typeName);
		return type;
	}
}

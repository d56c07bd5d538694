/*
 * Byte-array serialization contract: serializing and reading back both take a readable flag and
 * known types.
 */
using System;
using System.Collections.Generic;

namespace GalroRio {
	public interface ISerializer {
		Byte[] ObjectSerialize(Object iObject, bool iReadable, IEnumerable<Type> iKnownTypes);
		T SerializedObjectGet<T>(Byte[] iObjectData, bool iReadable, IEnumerable<Type> iKnownTypes);

	}
}

/*
 * Pairs a reflected member with its type and a flag saying whether it is a field.
 */
using System;
using System.Reflection;

namespace LitJson
{
	struct PropertyMetadata
	{
		public MemberInfo Info;
		public bool       IsField;
		public Type       Type;
	}
}

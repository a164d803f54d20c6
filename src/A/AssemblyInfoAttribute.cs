/*
 * Declares an attribute whose string constructor argument is accepted and discarded.
 */
using System;

namespace A
{
	public class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}

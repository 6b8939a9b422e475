/*
 * Exception type with only a parameterless constructor, carrying no message or data.
 */
using System;
namespace  FSLib.Formula
{
	public class VariantException : Exception
	{
		public VariantException()
		{}
	}
}

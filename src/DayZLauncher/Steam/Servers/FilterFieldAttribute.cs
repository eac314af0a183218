/*
 * Attribute for properties, which may be applied several times to one property, carrying an
 * optional Name.
 */
using System;

namespace Launcher.Steam.Servers {
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
	public class FilterFieldAttribute : Attribute {
		public string Name { get; set; }
		public FilterFieldAttribute() {}

		public FilterFieldAttribute(string name) {
			this.Name = name;
		}
	}
}

/*
 * Model settings: a list of entity descriptors, a list of type-name mappings, and endpoint and
 * region strings.
 */
using System.Collections.Generic;
using App.Strings;
using Core;
using Labels;
namespace Configuration4
{
	public class ModelConfig : RecordBase
	{
		public virtual List<EntityDescriptor> Entities
		{
			get
			{
				return entities;
			}
			set
			{
				entities = value;
			}
		}
		public virtual List<TypeNames> TypeMappings
		{
			get
			{
				return typeMappings;
			}
			set
			{
				typeMappings = value;
			}
		}
		public virtual string Endpoint
		{
			get
			{
				return endpoint;
			}
			set
			{
				endpoint = value;
			}
		}
		public virtual string Region
		{
			get
			{
				return region;
			}
			set
			{
				region = value;
			}
		}
		/// <summary>
		/// Both lists start empty rather than null, so callers can add to them right away.
		/// </summary>
		private List<EntityDescriptor> entities = new List<EntityDescriptor>();
		private List<TypeNames> typeMappings = new List<TypeNames>();
		/// <summary>
		/// Endpoint and Region take their defaults from StringTable entries, not from literals in
		/// this class.
		/// </summary>
		private string endpoint = StringTable.GetText6157();
		private string region = StringTable.GetText6158();
	}
}

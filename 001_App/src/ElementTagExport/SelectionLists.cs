/*
 * Groups the element keys and cell collections of a selection as six list properties. Each list
 * starts empty and belongs to its own instance, but every setter can replace it with any list or
 * with null. Parts holds CellList items, while Assemblies and Subcomponents hold CellGrid items.
 */
using System.Windows;
using System.Diagnostics;
using System.Collections.Generic;

using Diagram.Model;

namespace ElementTagExport
{
	public	class	SelectionLists
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<ElementKey>			elements		=	new	List<ElementKey>() ;
		public		virtual	List<ElementKey>	Elements { get { return	elements;		} set { elements		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<CellList>			parts		=	new	List<CellList>() ;
		public		virtual	List<CellList>	Parts { get { return	parts;		} set { parts		=	value ; } }
		
		/// <summary>
		/// The outer list starts empty, and callers create and add each inner key list.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<List<ElementKey>>					elementGroups		=	new	List<List<ElementKey>>() ;
		public		virtual	List<List<ElementKey>>			ElementGroups { get { return	elementGroups;		} set { elementGroups		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<CellGrid>			assemblies		=	new	List<CellGrid>() ;
		public		virtual	List<CellGrid>	Assemblies { get { return	assemblies;		} set { assemblies		=	value ; } }
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<List<ElementKey>>					assemblyGroups		=	new	List<List<ElementKey>>() ;
		public		virtual	List<List<ElementKey>>			AssemblyGroups { get { return	assemblyGroups;		} set { assemblyGroups		=	value ; } }
		
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private		List<CellGrid>			subcomponents		=	new	List<CellGrid>() ;
		public		virtual	List<CellGrid>	Subcomponents { get { return	subcomponents;		} set { subcomponents		=	value ; } }
	}
}

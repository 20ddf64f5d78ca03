using System;
using System.Collections;

namespace OBROTRA.BusinessEntities.Centro
{
	/// <summary>
	/// Summary description for CentroCamposCollection.
	/// </summary>
	public class CentroCamposCollection:CollectionBase
	{
		public CentroCamposCollection()
		{
		}
		/// <summary>
		/// Add a CentroCampo
		/// </summary>
		/// <param name="campo"></param>
		/// <returns>The position into which the new element was inserted</returns>
		public int Add(CentroCampo campo)
		{
			return List.Add(campo);
		}
		/// <summary>
		/// Insert a CentroCampo into the collection at the given index
		/// </summary>
		/// <param name="index"></param>
		/// <param name="campo"></param>
		public void Insert(int index, CentroCampo campo)
		{
			List.Insert(index,campo);
		}
		/// <summary>
		/// Remove a campoentity
		/// </summary>
		/// <param name="campo"></param>
		public void Remove(CentroCampo campo)
		{
			List.Remove(campo);
		}
		/// <summary>
		/// Check if a campoEntity is present in the collection
		/// </summary>
		/// <param name="campo"></param>
		/// <returns></returns>
		public bool Contains(CentroCampo campo)
		{
			return List.Contains(campo);
		}


		/// <summary>
		/// CentroCampo Indexer
		/// </summary>
		public CentroCampo this[int index]
		{
			get{return ((CentroCampo)List[index]);}
			set{List[index]=value;}
		}
	}
}

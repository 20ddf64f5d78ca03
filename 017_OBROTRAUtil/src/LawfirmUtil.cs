/*
 * Picks one semicolon-separated term out of an item ID, optionally removing every '#'.
 */
using System;

namespace OBROTRA.Util
{
	public class LawfirmUtil
	{

		public static string GetTermFromIDLawfirmItem(string IDLawfirmItem, int indexTerm)
		{
			return GetTermFromIDLawfirmItem(IDLawfirmItem, indexTerm, false);
		}
		public static string GetTermFromIDLawfirmItem(string IDLawfirmItem, int indexTerm, bool bRemoveNumberSign)
		{
			string strResult = string.Empty;
			if ( !string.IsNullOrEmpty(IDLawfirmItem) && IDLawfirmItem.Contains(";")) {
				string[] arrData= IDLawfirmItem.Split(new char[]{';'});								
				// An index past the end is clamped to the last term: for "A;B;C", index 5 gives
				// "C"; a negative index throws.
				if (indexTerm > (arrData.Length - 1))
				{
					strResult = arrData[arrData.Length - 1];
				} else
				{
					strResult = arrData[indexTerm];	
				}							
			} else
			{
				// Without a semicolon the whole input, even null, is returned.
				strResult = IDLawfirmItem;
			}
			if (bRemoveNumberSign && !string.IsNullOrEmpty(IDLawfirmItem))
			{
				strResult = strResult.Replace("#", string.Empty);
			}
			return strResult;			
		}
	}
}

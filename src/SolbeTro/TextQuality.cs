/*
 * Wraps text in a rich-text color tag chosen by the QualityType's integer value, falling back to
 * white for values outside the table.
 */
using UnityEngine;

namespace SolbeTro
{
	public class TextQuality
	{
		static string[] stringColors = {"ffffff","19ec2d","00b4ff","ff00f0","ffd800"};
		public static string SetTextColor(string s,QualityType type)
		{
			
			int color = (int)type;
			if(color<0 || color >= stringColors.Length)
			{
				return "<color=#"+"FFffff"+">"+s +"</color>";
			}
			return "<color=#"+stringColors[(int)type]+">"+s +"</color>";
		}
	}
}

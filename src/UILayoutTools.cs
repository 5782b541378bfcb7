/*
 * Evaluates layout expressions such as 'SW/2-10'. FormatPixel swaps SH/ScreenHeight and
 * SW/ScreenWidth for the UI height and width from UsefulMath. StringToFloat then parses a plain
 * number or hands the text to Calculate, which calls back into StringToFloat for each operand.
 */
using UnityEngine;
using System;

public static class UILayoutTools 
{
	
	public static Vector2 CameraSale=new Vector2(1,1);
	public static float ScreenWidth{get{return Screen.width;}}
	public static float ScreenHeight{get{return Screen.height;}}
	/// <summary>
	/// Computed once when the class is first used, so it keeps the screen size from that moment.
	/// </summary>
	public static string ScreenKey=string.Format("{0}*{1}",ScreenWidth,ScreenHeight);
	public static float UIScreentHeight{get{return UsefulMath.getRealHeight(); }
	}
	public static float UIScreentWidth{get{return UsefulMath.getRealWidth(); }
	}
	/// <summary>
	/// Applies operators strictly left to right with no precedence, so '2+3*4' gives 20: 2+3 is 5,
	/// then 5*4. Outer parentheses are trimmed first. A piece opening with '(' is joined with the
	/// following pieces and their operators until its ')' closes, and the joined text is evaluated
	/// recursively.
	/// </summary>
	public static float Calculate(string expression)
	{
		string exp=expression.Trim();
		while(IsWrapped(exp))
		{
			exp=exp.Substring(1,exp.Length-2);
		}
		
		char[] array = exp.ToCharArray();
		string[] numberArray = exp.Split(new char[]{'+','-','*','/'});
		float parsed;
		if(numberArray.Length==1&&!float.TryParse(exp,out parsed))
			throw new FormatException("Invalid number: "+exp);
		int index=0;
		float returnValue = StringToFloat(numberArray[index]);
		int curentCharIndex = numberArray[index].Length;

		string nextNumberString = string.Empty;
		
		int Kuohao=0;
		while(  ( index = index + 1 ) < numberArray.Length  )
		{
			nextNumberString += numberArray[index];			
			if(numberArray[index].StartsWith("("))
			{
				Kuohao++;
			}
			if(numberArray[index].EndsWith(")"))
			{
				Kuohao--;
			}
			
			if(Kuohao==0)
			{
				char c = array[curentCharIndex];
				switch (c)
				{
				case '+':
					returnValue = returnValue + StringToFloat(nextNumberString); break;
				case '-':
					returnValue = returnValue - StringToFloat(nextNumberString); break;
				case '*':
					returnValue = returnValue * StringToFloat(nextNumberString); break;
				case '/':
					returnValue = returnValue / StringToFloat(nextNumberString); break;
				default:
					break;
				}
					
				curentCharIndex = curentCharIndex + nextNumberString.Length + 1;
				
				nextNumberString = string.Empty;  				
			}
			else
			{
				nextNumberString += array[curentCharIndex+nextNumberString.Length+1];
			}
		}
		
		return returnValue;

	}

	public static float StringToFloat(string number)
	{
		float returnFloat = 0f;
		if(!float.TryParse(number,out returnFloat))
		{
			returnFloat=Calculate(number);
		}
		return returnFloat;
	}

	private static bool IsWrapped(string exp)
	{
		if(!exp.StartsWith("(")||!exp.EndsWith(")"))
			return false;
		int depth=0;
		for(int i=0;i<exp.Length;i++)
		{
			if(exp[i]=='(') depth++;
			else if(exp[i]==')') depth--;
			if(depth==0) return i==exp.Length-1;
		}
		return false;
	}


	public static float FormatPixel(string pixs)
	{
		
		string a= pixs.Replace("SH",UIScreentHeight.ToString());
		a= a.Replace("ScreenHeight",UIScreentHeight.ToString());
		a= a.Replace("SW",UIScreentWidth.ToString());
		a= a.Replace("ScreenWidth",UIScreentWidth.ToString());
		
		float pix=0;	
				
		// Any exception from evaluation is logged with the original text, and 0 is returned.
		try
		{
			pix=StringToFloat(a);
		}
		catch(Exception)
		{
			Debugger.print("Pixel String error:"+pixs);
		}
		return pix;
	}
	
	
	/// <summary>
	/// Copies the main camera's normalized viewport width and height into CameraSale, only when a
	/// main camera exists.
	/// </summary>
	public static void UpdatePropertys()
	{
		if(Camera.main!=null)
			CameraSale=new Vector2(Camera.main.rect.width,Camera.main.rect.height);
	}
}

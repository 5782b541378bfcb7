/*
 * Reveals an NGUI label's text a few characters at a time. LateUpdate notices new text, saves it
 * and blanks the label. Then, every timeInterval seconds, it appends the next chunk from
 * getNextWords. When the whole text is shown, it sends OnUILabelTypewriterFinish to target. state
 * 0 means idle and 1 means revealing.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class UILabelEffectTypewriter : MonoBehaviour
{
	public GameObject target;
	
	public float timeInterval = 0.05f;
	private UILabel lable;

	private string saveString;
	private string currentString;
	private char[] stringChars;
	private int cureentIndex = 0;
	private int state = 0;

	public void Init()
	{
		lable = GetComponent<UILabel>();
		saveString = lable.text;
		stringChars = saveString.ToCharArray();
		cureentIndex = 0;
		currentString = string.Empty;
		lable.text = currentString;
		state = 1;
		timer = Time.time;
		// Resets the interval to 0.05 seconds, so an inspector value is overwritten on each
		// restart.
		timeInterval = 0.05f;
	}

	public float timer = 0f;
	void LateUpdate()
	{
		if(lable == null)
		{
			lable = GetComponent<UILabel>();
			
			if(lable == null)
			{
				Object.Destroy(this);
				return;
			}
		}

		// Restarts either when idle and the label text has changed, or while revealing when the
		// label is no longer a case-insensitive prefix of the saved text, which means other code
		// set new text.
		if(state == 0 && saveString != lable.text
			|| state == 1 && saveString != null && lable.text != null 
			&& !saveString.StartsWith(lable.text, true, null))
		{
			saveString = lable.text;
			stringChars = saveString.ToCharArray();
			cureentIndex = 0;
			currentString = string.Empty;
			lable.text = currentString;

			state = 1;
			timer = Time.time;
			timeInterval = 0.05f;
		}else if(state == 1 && Time.time - timer > timeInterval)
		{
			currentString += getNextWords();
			lable.text = currentString;
			// The index follows the shown string's length because a colour tag adds several
			// characters in one step.
			cureentIndex = currentString.Length;
			timer = Time.time;

			if(cureentIndex >= stringChars.Length)
			{
				state = 0;
				if(target!=null)
				{
					target.SendMessage("OnUILabelTypewriterFinish",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	IEnumerator PlayTypewriterAnimation()
	{
	    yield return new WaitForSeconds (0.5f);
		
		if(state == 1 && cureentIndex + 1 < stringChars.Length)
		{
			currentString += getNextWords();
			lable.text = currentString;
			cureentIndex = currentString.Length;

			if(cureentIndex >= stringChars.Length)
				state = 0;

			StartCoroutine("PlayTypewriterAnimation");
		}
	}

	/// <summary>
	/// Returns the next character from cureentIndex. When NGUI encoding is on and that character
	/// opens a tag, it also returns the whole tag: '[-]' gives three characters, and '[RRGGBB]'
	/// whose hex survives an NGUITools parse and encode round trip gives eight. For example, at the
	/// '[' of '[FF0000]Hi' it returns '[FF0000]', so the tag is never typed half-way.
	/// </summary>
	string getNextWords()
	{
		int cI = cureentIndex;
		int lenght = stringChars.Length;

		char curentChar = ' ';

		StringBuilder insetwords = new StringBuilder();

		while(cI < lenght)
		{
			curentChar = stringChars[cI];

			insetwords.Append(curentChar);

			//支持nguitext 暂时支持 [FFFFF1]  [-]
			if(lable.supportEncoding && curentChar == '[' && cI + 2 < lenght)
			{
				if(stringChars[cI+1] == '-' && stringChars[cI+2] == ']')
				{
					insetwords.Append("-]");
					cI += 3;
				}else
				{
					if(cI + 7 < lenght && stringChars[cI +7] == ']')
					{
						string colorTag = saveString.Substring(cI+1, 6).ToUpper();
						if(NGUITools.EncodeColor(NGUITools.ParseColor(saveString,cI+1)) == colorTag)
						{
							cI += 8;
							insetwords.Append(colorTag);
							insetwords.Append(']');
						}
					}else
					{
						//识别失败 放弃解析
						return insetwords.ToString();
					}
				}
			}

			return insetwords.ToString();
		}

		return insetwords.ToString();
	}
}

/*
 * Carries one public list of UpdateMail entries, which starts as null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UpdateMailData
{
	public List<UpdateMail> updateMails;
}

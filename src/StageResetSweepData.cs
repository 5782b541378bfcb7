/*
 * Empty data class for the stage sweep reset answer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StageResetSweepData
{
}

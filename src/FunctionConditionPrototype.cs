/*
 * Holds the FunctionConditionData rows as a public list, with no lookup helpers.
 */
using System.Collections.Generic;

public class FunctionConditionPrototype
{
	public List<FunctionConditionData> functionConditions;
	public FunctionConditionPrototype ()
	{
	}
}

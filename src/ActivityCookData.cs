/*
 * Holds the cook activity check result as a list of wine entries, plus an execute type with no
 * fields.
 */
using System.Collections.Generic;

public class ActivityCookCheckData {
    public List<WineData> wines;
}

public class ActivityCookExecuteData {
}

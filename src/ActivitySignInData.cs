/*
 * The sign-in check holds a reward ID, the consecutive, total and highest counts, a reward count
 * and the list of sign-in rewards, while execute has no fields.
 */
using System.Collections.Generic;

public class ActivitySignInCheckData
{
    public int rewardID;
    public int seriateCount;
    public int totalCount;
    public int highestCount;
    public int rewardCount;
    public List<SignInRewardData> signInRewards;
}

public class ActivitySignInExecuteData
{
}

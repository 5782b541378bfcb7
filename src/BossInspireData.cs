/*
 * Wraps the inspire details read from an inspire reply.
 */
using UnityEngine;

public class BossInspireData
{
    public InspireDetail inspireDetail;
}

/*
 * Spins the wheel's 2D rigidbody onto sectors chosen by weighted chance. DoSpin picks the sectors
 * first, then animates each turn along the animation curve, reporting each landed sector and
 * finally the end of the spin to the screen. The weights come from each sector's reward
 * properbility and are summed once, then cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class wheelController : MonoBehaviour
{

    public AnimationCurve curve;
    public float speed = 1f;

    public GameObject sectorEntry;

    public List<sector> sectors = new List<sector>();

    List<SpinWheelEvent.SpinWheelReward> sectorRewards = new List<SpinWheelEvent.SpinWheelReward>();
    public Transform sectorParent;
    public Transform flipperCheckPoint;
    private int totalProperbility;

    public IEnumerator DoSpin(float Timer, int count, bool coin)
    {
        // Waits one frame at a time until at least 12 sectors are registered, so an early request
        // stalls instead of failing.
        while (sectors.Count < 12)
        {
            yield return null;
        }


        List<sector> reward_sectors = new List<sector>();
        // Seeded once per spin, so the picks of one spin are not all the same.
        Random.seed = System.DateTime.Now.Millisecond;
        for (int i = 0; i < count; ++i )
        {
            sector rewardSector = GetRandomRewardSector();
            reward_sectors.Add(rewardSector);
        }

        foreach (sector reward_sector in reward_sectors)
        {
            float DeltaRotation = Reward_Delta(reward_sector);
            float time = 0;
            float startRotation = rigidbody2D.rotation;

            while (time < Timer)
            {
                // The curve maps elapsed fraction to how much of the turn is done. If it ends at
                // 1, the wheel finishes at startRotation minus DeltaRotation.
                float spinTime = curve.Evaluate(time / Timer);
                rigidbody2D.MoveRotation((startRotation - (spinTime * DeltaRotation)));
                time += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            // Pauses 0.25 seconds before reporting the sector and 0.5 seconds before the next turn
            // or the final SpinEnd.
            yield return new WaitForSeconds(0.25f);
            SpinWheelEvent.instance.SpinEnd(reward_sector.reward);
            yield return new WaitForSeconds(0.5f);
        }
        SpinWheelEvent.instance.SpinEnd();

    }

    void SetSectorRewards(bool coin)
    {
    }

    float Reward_Delta(sector _sector)
    {
        //Sector currently pointed at
        float pointedAt = _sector.transform.rotation.eulerAngles.z;
        // Brings the angle into 0 to 360, then adds one or two full turns (Random.Range with ints
        // excludes 3) and 1 to 9 degrees. For example, 90 plus 720 plus 4 gives 814.
        while (pointedAt < 0)
        {
            pointedAt += 360;
        }
        pointedAt = pointedAt % 360;

        //plus delta as desired
        pointedAt += 360 * Random.Range(1, 3);
        pointedAt += Random.Range(1, 10);

        return pointedAt;
    }

    SpinWheelEvent.SpinWheelReward ClosestSectorReward()
    {
        sector rewardSector = sectors[0];
        float shortestDistance = 1000f;
        foreach (sector s in sectors)
        {
            Transform point = s.transform.FindChild("checkpoint");

            if (shortestDistance > Vector3.Distance(point.position, flipperCheckPoint.position))
            {

                rewardSector = s;
                shortestDistance = Vector3.Distance(point.position, flipperCheckPoint.position);
            }

        }
        return rewardSector.reward;
    }

    private sector GetRandomRewardSector()
    {
        // The total is computed only when it is 0 or less, so weights changed afterwards still use
        // the cached sum.
        if (totalProperbility <= 0)
        {
            CaculateAllProperbility();
        }

        // Picks value in 0 to total-1 and subtracts weights until it is below 0. With weights
        // 5, 3, 2: value 4 gives sector 0, and value 7 gives 2 then -1, so sector 1. Index 6 is
        // returned only if the loop never goes below 0.
        int value = Random.Range(0, totalProperbility);
        for ( var i = 0; i < sectors.Count ; ++i)
        {
            value -= sectors[i].reward.properbility;
            if (value < 0)
            {
                return sectors[i];
            }
        }

        return sectors[6];
    }

    private void CaculateAllProperbility()
    {
        totalProperbility = 0;
        for (var i = 0; i < sectors.Count; ++i )
        {
            totalProperbility += sectors[i].reward.properbility; 
        }
    }
}

/*
 * When enabled, fetches JSON from endpointUrl and uses it to override the priorities of
 * AdController's platforms. The response holds an array of platformId and priority pairs. Ids that
 * match no platform are skipped, and platforms not listed keep their priority. A failed request
 * only logs a warning.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using SYMETRO.Ads;
using SYMETRO.Ads.AdPlatforms;

public class UpdatePlatformOrderingClient : MonoBehaviour
{
    [SerializeField]
    private string endpointUrl;

    private AdController adController;

    private void OnEnable()
    {
        adController = AdController.Instance;
        StartCoroutine(tryPullPlatformOrder());
    }

    private IEnumerator tryPullPlatformOrder()
    {
        var request = new WWW(endpointUrl);
        yield return request;

        if(string.IsNullOrEmpty(request.error))
        {
            var response = request.text;
            var platformOrder = JsonUtility.FromJson<PlatformOrderDTO>(response);

            overridePlatformOrder(platformOrder);
        }
        else
        {
            Debug.LogWarning("Couldn't pull platform order: "+request.error);
        }
    }

    private void overridePlatformOrder(PlatformOrderDTO order)
    {
        var platforms = adController.AvailablePlatforms;

        foreach (var platformPriority in order.platforms)
        {
            var platformToUpdate = platforms.FirstOrDefault(o => o.PlatformId == platformPriority.platformId);

            if (platformPriority != null && platformToUpdate != null)
            {
                platformToUpdate.Priority = platformPriority.priority;
            }
        }

        // The weighted list is built from priorities, so it has to be rebuilt here for the new
        // values to change selection.
        adController.UpdateWeightedPlatforms();
    }
}

[System.Serializable]
public class PlatformOrderDTO
{
    public PlatformPriority[] platforms;
}

[System.Serializable]
public class PlatformPriority
{
    public string platformId;
    public int priority;
}

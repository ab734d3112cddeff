/*
 * Handles a randomly generated island marker whose model shows and hides on island events. It
 * registers its nameKey with the random island generator and subscribes while enabled. Show snaps
 * the model into place and activates it. Hide slides it to a hidden position and then deactivates
 * it, but never for the island the player is on.
 */
using System.Collections;
using ConcreteSharedLogic.Modules;
using ConcreteSharedLogic.src;
using UnityEngine;

public class AreaIslandRandom : AreaIsland
{
    private RandomIslandsGeneratorModule _randomIslandsGeneratorModule;

    Vector3 _showPos = new Vector3(0, 0, 3);
    [SerializeField] private Vector3 _hidePos = new Vector3(0, 0, -2);

    private void OnEnable()
    {
        // Marks the island as random and registers its name with the generator before subscribing
        // to the show and deactivate events.
        IsRandomIsland = true;
        _randomIslandsGeneratorModule = UnitySharedLogic.Instance.SharedLogic.Get<RandomIslandsGeneratorModule>();
        _randomIslandsGeneratorModule.SetIsland(nameKey);
        UnitySharedLogic.Instance.SharedLogic.EventManager.SubscribeTo<IslandDeactivateEvent>(IslandDeactivateHandler);
        UnitySharedLogic.Instance.SharedLogic.EventManager.SubscribeTo<IslandShowEvent>(IslandShowHandler);
    }

    private void OnDisable()
    {
        UnitySharedLogic.Instance.SharedLogic.EventManager.UnSubscribeTo<IslandDeactivateEvent>(IslandDeactivateHandler);
        UnitySharedLogic.Instance.SharedLogic.EventManager.UnSubscribeTo<IslandShowEvent>(IslandShowHandler);
    }

    /// <summary>
    /// Waits until the end of the first frame before checking, then activates the model if this is
    /// the current island or the generator reports it active.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        CheckIslandActive();
    }

    private void IslandDeactivateHandler(IslandDeactivateEvent eventData)
    {
        HideIsland(eventData.IslandName);
    }

    private void IslandShowHandler(IslandShowEvent eventData)
    {
        ShowIsland(eventData.IslandName);
    }

    private void ShowIsland(string islandName)
    {
        if (islandName == nameKey)
        {
            // Stopping the coroutines cancels any hide slide still running, so the snap to
            // _showPos holds.
            StopAllCoroutines();
            _islandModel.transform.localPosition = _showPos;
            _islandModel.SetActive(true);
        }
    }

    private void HideIsland(string islandName)
    {
        // The current island is never hidden, even when a deactivate event names it.
        if (islandName == nameKey && TravelManager.instance.GetCurrentIsland().nameKey != nameKey)
        {
            StartCoroutine(DisableIsland());
        }
    }

    private void CheckIslandActive()
    {
        if (TravelManager.instance.GetCurrentIsland().nameKey == nameKey ||
            _randomIslandsGeneratorModule.GetIslandActive(nameKey) == true)
        {
            _islandModel.SetActive(true);
        }
    }

    /// <summary>
    /// Slides the model at one unit per second. Going from the show position (0,0,3) to the default
    /// hide position (0,0,-2) is 5 units, so it takes about 4.9 seconds before stopping within 0.1
    /// and deactivating.
    /// </summary>
    IEnumerator DisableIsland()
    {
        while (Vector3.Distance(_islandModel.transform.localPosition, _hidePos) > 0.1f)
        {
            _islandModel.transform.localPosition = Vector3.MoveTowards(_islandModel.transform.localPosition, _hidePos,
                Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }

        _islandModel.SetActive(false);
        StopAllCoroutines();
    }
}

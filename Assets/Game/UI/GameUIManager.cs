/*
 * Drives the game screen's UI for the current screen state, updating the background gradient, the
 * VIP button, back buttons and the world navigation bar. SetState records the previous state,
 * applies the changes for the new one and raises GameSceneChanged. The level-complete sequence
 * tints the gradient, plays a scaled stroke and level-up text, then restores the normal gradient.
 * It runs on its own when GameLogic reports decorations completed, or through
 * ShowLevelCompleteAnimation, which can be awaited and cancelled. When a map's data is loaded, the
 * gallery view is refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using ColorGarden;
using ColorGarden.Lobby.Views;
using Zenject;
using Assets.Core.HyperEngine.Scripts.Meta;
using Assets.Scripts;
using Game.BELBEREL_Engine.Scripts.Common;
using Game.BELBEREL_Engine.Scripts.Data;
using Game.Scripts.UI.GameTopPanel;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using RSG;

public class GameUIManager : MonoSingleton<GameUIManager>, IGameUIManager
{
    [Inject] private IBottomPanelView _bottomPanelView;
    [Inject] private IWorldNavigationBarView _worldNavigationBar;
    [Inject] private IGalleryView _levelsGrid;
    [Inject] private Game.Scripts.Model.IUserModel _userModel;
    
    /// <summary>
    /// The state set by the latest SetState call; _prevState keeps the one before it.
    /// </summary>
    public ScreenStates CurrentState { get; private set; }

    [Header("Configurations")]
    [SerializeField] private float _levelCelebrationDuration = 2.3f;
    
    [Header("Friends")]
    [SerializeField] private RectTransform _toolbar = null;
    [SerializeField] private Button[] _backButtons = default;

    [SerializeField] private GameObject _vipPanel = default;
    [SerializeField] private UIAppearance _vipButtonAppearance = default;
    [SerializeField] private GameObject _levelCompletedStroke = default;
    [SerializeField] private UIAppearance _levelUpTextAppearance = default;
    [SerializeField] private UIAppearance _decorationsPanelAppearance = default;
    [SerializeField] private TextMeshProUGUI _addDecorationLabel = null;
    [SerializeField] private UIAppearance _purchaseCompletedAppearance = default;
    [SerializeField] private UIAppearance _purchaseFailedAppearance = default;

    [SerializeField] private Image _gradientBackground = default;
    [SerializeField] private ShareButton _shareButton = default;

    [SerializeField] private Color _gradientNormal = default;
    [SerializeField] private Color _gradientlevelCompleted = default;
    [SerializeField] private Color _gradientVIP = default;
    [SerializeField] private Color _gradientReward = default;
    [SerializeField] private Color _gradientNoPlays = default;

    private ScreenStates _prevState;

    public event Action<ScreenStates> GameSceneChanged;
    public event Action<ScreenStates> BackButtonClicked;
    
    public event Action<int> StarArrived;

    /// <summary>
    /// Write-only: it only toggles the notify indicator on the world navigation bar.
    /// </summary>
    public bool IsNextWorldAvailable
    {
        set { _worldNavigationBar.IsVisibleNotifyIndicator = value; }
    }
    
    private void Start()
    {
        _levelUpTextAppearance.gameObject.SetActive(false);
        
        // These subscriptions are made in Start, so GameLogic and its GameModel must already exist
        // when this object starts.
        GameLogic.instance.DecorationsCompleted += OnDecorationsCompleted;
        GameLogic.instance.GameModel.OnMapDataIsLoaded += OnMapDataIsLoaded;

        SetGradientBottomColor(_gradientNormal);

        if (PlayerProgression.FirstLaunch)
            _prevState = ScreenStates.Game;
        
        _prevState = ScreenStates.World;
        
        updateAllStars();
    }

    public void ShowDecorationHint(bool isShow)
    {
        _decorationsPanelAppearance.Show(isShow);
    }

    private void OnMapDataIsLoaded(MapDescription map)
    {
        _levelsGrid.UpdateGallery();
    }

    public void SetGradientBottomColor(Color color)
    {
        // The colour the gradient has right now is captured first, so a new tween starts from
        // wherever the last one stopped.
        Color currentColor = _gradientBackground.material.GetColor("_ColorDark");

        // Cancels every tween on this GameObject, so only the most recent gradient change keeps
        // running.
        LeanTween.cancel(gameObject);
        LeanTween.value(gameObject, 0f, 1f, 1f).setEaseInOutCubic().setOnUpdate((val) =>
        {
            // Eased blend over one second. Example: at val 0.5 the shader colour sits halfway
            // between the start colour and the target.
            _gradientBackground.material.SetColor("_ColorDark", Color.Lerp(currentColor, color, val));
        });
    }

    public void ExitGame()
    {
        _levelCompletedStroke.SetActive(false);
    }

    public void NotifyPurchase(bool success)
    {
        StartCoroutine(PurchaseNotification(success));
    }

    private IEnumerator PurchaseNotification(bool success)
    {
        // Success and failure use separate panels that follow the same show, wait, hide sequence.
        var appearanceObj = (success ? _purchaseCompletedAppearance : _purchaseFailedAppearance);

        appearanceObj.gameObject.SetActive(true);
        appearanceObj.Show(true);

        // Realtime waits: visible for 1.6 s, then 1.0 s for the hide animation before the object
        // is deactivated.
        yield return new WaitForSecondsRealtime(1.6f);

        appearanceObj.Show(false);

        yield return new WaitForSecondsRealtime(1.0f);

        appearanceObj.gameObject.SetActive(false);
    }

    public void SetState(ScreenStates state)
    {
        // Saved before the switch, so _prevState always holds the state that was active when
        // SetState was called.
        _prevState = CurrentState;
        switch (state)
        {
            case ScreenStates.World:
                SetGradientBottomColor(_gradientNormal);
                _vipButtonAppearance.Show(!_userModel.IsVIPSubscribed);
                // Returning to the World state is where player progress is written to storage.
                PlayerProgression.SavePlayerProgress();
                break;

            case ScreenStates.Game:
                _vipButtonAppearance.Show(false);
                break;
        }

        CurrentState = state;

        // Raised after CurrentState is updated, so listeners that read it see the new state.
        GameSceneChanged.SafeInvoke(state);
        
        StartCoroutine(DelayedShowGameUI());
    }

    private IEnumerator DelayedShowGameUI()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        
        _levelUpTextAppearance.Show(false);
    }

    public async Task ShowLevelCompleteAnimation(CancellationToken stopToken)
    {
        var task = new TaskCompletionSource<bool>();
        // The task finishes either when the celebration coroutine ends or when stopToken is
        // cancelled. TrySetResult lets whichever comes first win and ignores the other.
        var register = stopToken.Register(() => task.TrySetResult(false));

        SetGradientBottomColor(_gradientlevelCompleted);
        StartCoroutine(TransitionToDecorationCelebration(() => task.TrySetResult(true)));
        
        await task.Task;

        // The normal gradient comes back whether the animation finished or was cancelled.
        SetGradientBottomColor(_gradientNormal);
        
        register.Dispose();
    }

    /// <summary>
    /// Editor context-menu action that moves the last paid-coin accumulation time back two hours,
    /// logs the new value and saves the progress.
    /// </summary>
    [ContextMenu("DO")]
    public void Do()
    {
        var progress = PlayerProgression.GetPlayerProgress();
        progress.GameWealth.PaidCoins.LastAccumulationCoinsDate -= TimeSpan.FromHours(2);
        Debug.LogError(progress.GameWealth.PaidCoins.LastAccumulationCoinsDate);
        PlayerProgression.SavePlayerProgress();
    }

    private void OnDecorationsCompleted()
    {
        StartCoroutine(LevelCompletedCelebration());
    }

    public void UpdateTopPanelStars(int count)
    {
        // Only forwards the count to StarArrived listeners; the top panel total is set by
        // updateAllStars.
        StarArrived?.Invoke(count);
    }

    public void updateAllStars()
    {
        // Shows the total stars stored in player progress on the top panel.
        TopPanelView.instance.SetStars(PlayerProgression.GetPlayerProgress().StarsCollected);
    }

    private IEnumerator TransitionToDecorationCelebration(Action completeAction = null)
    {
        // Runs the whole celebration before calling completeAction.
        yield return LevelCompletedCelebration();

        completeAction?.Invoke();
    }

    private IEnumerator LevelCompletedCelebration()
    {
        _levelUpTextAppearance.gameObject.SetActive(true);
        _levelUpTextAppearance.Show(true);
        
        // The stroke starts at 80% scale and grows to full size over 0.4 s.
        _levelCompletedStroke.transform.localScale = Vector3.one * 0.8f;
        _levelCompletedStroke.SetActive(true);

        LeanTween.scale(_levelCompletedStroke, Vector3.one, 0.4f).setEaseOutCirc();
        // Scaled-time waits, so this sequence stops while timeScale is 0. With the default 2.3 s
        // hold, the stroke is visible for about 3.1 s in total.
        yield return new WaitForSeconds(_levelCelebrationDuration);
        LeanTween.scale(_levelCompletedStroke, Vector3.one * 0.8f, 0.3f).setEaseInCirc();

        // Gives the 0.3 s shrink tween time to finish before the stroke is hidden.
        yield return new WaitForSeconds(0.4f);
        _levelCompletedStroke.SetActive(false);
    }
    
    public string WorldNavBarTitel
    {
        get { return _worldNavigationBar.WorldTitle; }
        set { _worldNavigationBar.WorldTitle = value; }
    }

    /// <summary>
    /// Only changes interactable; the buttons stay visible.
    /// </summary>
    public void DisableBackButtons()
    {
        foreach (var backButton in _backButtons)
        {
            backButton.interactable = false;
        }
    }
    
    public void EnableBackButtons()
    {
        foreach (var backButton in _backButtons)
        {
            backButton.interactable = true;
        }
    }
    protected override void InternalInit()
    {
    }

    protected override void InternalOnDestroy()
    {
    }
}

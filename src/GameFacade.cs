/*
 * A central singleton that creates, wires and drives the game's managers. InitManager constructs
 * all seven managers before calling any OnInit, so an OnInit can reach another manager through the
 * facade properties, though that manager may not be initialised yet. The manager properties return
 * null until InitManager has run. GameLoop forwards Unity's Update and FixedUpdate calls here each
 * frame.
 */
using UnityEngine;

public class GameFacade : Singleton<GameFacade>
{
    private UIManager _uiManager;
    private AudioManager _audioManager;
    private PlayerManager _playerManager;
    private SceneManager _sceneManager;
    private EnemyManager _enemyManager;
    private SaveManager _saveManager;
    private PostEffectManager _postEffectManager;

    public PostEffectManager PostEffectManager
    {
        get
        {
            return _postEffectManager;
        }
    }

    public SaveManager SaveManager
    {
        get
        {
            return _saveManager;
        }
    }

    public UIManager UIManager
    {
        get
        {
            return _uiManager;
        }
    }

    public AudioManager AudioManager
    {
        get
        {
            return _audioManager;
        }
    }

    public PlayerManager PlayerManager
    {
        get
        {
            return _playerManager;
        }
    }

    public SceneManager SceneManager
    {
        get
        {
            return _sceneManager;
        }
    }

    public EnemyManager EnemyManager
    {
        get
        {
            return _enemyManager;
        }
    }

    public void InitManager()
    {
        _uiManager = new UIManager(this);
        _audioManager = new AudioManager(this);
        _playerManager = new PlayerManager(this);
        _sceneManager = new SceneManager(this);
        _enemyManager = new EnemyManager(this);
        _saveManager = new SaveManager(this);
        _postEffectManager = new PostEffectManager(this);

        // The initialisation order is UI, audio, player, scene, enemy, save, then post-effect.
        _uiManager.OnInit();
        _audioManager.OnInit();
        _playerManager.OnInit();
        _sceneManager.OnInit();
        _enemyManager.OnInit();
        _saveManager.OnInit();
        _postEffectManager.OnInit();
    }
    /// <summary>
    /// The save and post-effect managers are not ticked each frame, and only the UI manager
    /// receives the frame delta.
    /// </summary>
    public void OnUpdate() {
        _audioManager.OnUpdate();
        _playerManager.OnUpdate();
        _enemyManager.OnUpdate();
        _sceneManager.OnUpdate();
        _uiManager.OnUpdate(Time.deltaTime);
    }
    public void OnFixedUpdate()
    {
        // Only the player manager takes part in physics steps.
        _playerManager.OnFixedUpdate();
    }
    /// <summary>
    /// Teardown starts with audio rather than UI, so it does not mirror the init order.
    /// </summary>
    public void OnDestroyAllManager() {
        _audioManager.OnDestroy();
        _uiManager.OnDestroy();
        _playerManager.OnDestroy();
        _enemyManager.OnDestroy();
        _sceneManager.OnDestroy();
        _saveManager.OnDestroy();
        _postEffectManager.OnDestroy();
    }
}

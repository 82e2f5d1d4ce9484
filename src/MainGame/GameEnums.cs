/// <summary>
/// Player states; each value is the id of its state in ModelPlayer's state machine. NONE (0) means
/// "no change".
/// </summary>
public enum EPlayerState
{
    NONE = 0,
    IDLE,
    LINK_PRE,
    LINK_ING,
    FREE,
    HIT,
    REWARD_IDLE,
    REWARD_WAIT,
}

namespace MainGame
{
    public enum EGameState
    {
        READY,
        GAME,
        OVER,
        REWARD,
    }

    public enum EPlayerRideState
    {
        NO_RIDE,
        RIDE_SHOW,
        ON_RIDE,
    }

    /// <summary>
    /// Stage ids of MainLogic's stage machine.
    /// </summary>
    public enum EStageType
    {
        NONE = 0,
        INIT,
        MAIN,
    }

    /// <summary>
    /// Chest level, the same number as BoxStencil.level.
    /// </summary>
    public enum EChestType
    {
        NORMAL = 1,
        MIDDLE = 2,
        HIGH = 3,
    }

    /// <summary>
    /// Chests sort by state, higher first.
    /// </summary>
    public enum EChestState
    {
        NO_OPEN = 0,
        NEW_GET = 1,
        OPENING = 2,
    }

    public enum ERideState
    {
        FRAGMENT = 0,
        PERFECTIVE = 1,
    }

    public enum EShopItemType
    {
        PLAYER,
        RIDE,
        CHEST,
    }

    /// <summary>
    /// Saved as int; 3 (USED) is the starting character's state.
    /// </summary>
    public enum EShopItemSaveState
    {
        LOCKED = 0,
        NEW = 1,
        UNUSED = 2,
        USED = 3,
    }
}

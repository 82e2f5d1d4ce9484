namespace MainGame
{
    /// <summary>
    /// One reward of an opened chest: id 0 is coins, any other id is a ride whose fragments are
    /// given.
    /// </summary>
    public class ChestReward
    {
        public int id;
        public int number;
    }
}

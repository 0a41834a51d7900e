namespace Logic.Game.Turn
{ 
    /// <summary>
    /// An enum listing possible actions within the turn logic.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// Zero marks no action, so a default ActionType means None.
        /// </summary>
        None = 0,
        MovePlayer = 1,
        MoveEnemy = 2,
        PlayerAttack = 3,
        EnemyAttack = 4
    }
}

namespace Alsanor.RoadToGlory.Economy
{
    public enum EconomyType
    {
        none,
        coins,
        tokens,
        resting_tokens,
        healing_tokens,
        training_cards,
        store,
        Gold,
        None = none,
        Coins = coins,
        Tokens = tokens,
        RestingTokens = resting_tokens,
        HealingTokens = healing_tokens
    }
}

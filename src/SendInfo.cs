    /// <summary>
    /// Plain data holder for a role's identity, realm, chapter, level and scores.
    /// </summary>
    class SendInfo {
    public string roleId;
    public string roleName;
    public int roleLevel;
    public string realmId;
    public string realmName;
    public string chapter;
    public int combatValue;
    public int pointValue;
}

/// <summary>
/// Seven item kinds, numbered from zero in declaration order, so ITEM_ROSE is 0.
/// </summary>
public enum ITEMS {ITEM_ROSE,ITEM_SPRAY,ITEM_WATER,ITEM_BREAD,ITEM_COOKIE,ITEM_GLU,ITEM_BUTTERFLY};

/*
 * A plain stand-in for Unity's UnityEngine.Advertisements namespace, not Unity Ads: the game's
 * files import it and call nothing from it.
 */
namespace UnityEngine.Advertisements {

    public static class Advertisement {
    }
}

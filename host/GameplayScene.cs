using UnityEngine;
public static class GameplayScene { public static void Build() { } }

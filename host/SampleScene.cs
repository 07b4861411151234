using UnityEngine;
public static class SampleScene { public static void Build() { } }

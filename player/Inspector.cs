// The inspector values that the scene file would hold and the jobs need: which objects Awake
// first, object names the code looks up, which classes are prefabs, array lengths and numbers.
using System;
using System.Collections.Generic;

public static partial class Scene
{
	// Unity's script execution order: these Awake before the rest.
	static readonly Type[] AwakeFirst = { typeof(InitInstMana), typeof(SaveDataVFennozoMana) };

	// InitInstMana.StaticInit finds its object by name.
	static readonly Dictionary<Type, string> ObjectNames = new Dictionary<Type, string> { { typeof(InitInstMana), "InitMana" } };

	// Classes that live in prefabs (copied by Instantiate or pools), not once in the scene.
	static readonly HashSet<Type> Prefabs = new HashSet<Type>
	{
		typeof(My), typeof(Enemy), typeof(FloorMatome), typeof(GetCoin), typeof(GetItem), typeof(DamegeText),
		typeof(BlueSuisyouAnime_Crystal_Takarabako), typeof(UIScrollContent), typeof(KuestHousyuBlock),
		typeof(LoguinBonusPlusDayPanalOne), typeof(KakeraListContent), typeof(ShopListContent),
	};

	// Lengths of inspector arrays, by Class.field.
	static readonly Dictionary<string, int> ArrayLengths = new Dictionary<string, int>
	{
	};

	static void SetInspectorValues()
	{
	}
}

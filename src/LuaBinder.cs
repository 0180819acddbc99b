using System;

/// <summary>
/// Registers every *Wrap class with the Lua VM, so scripts find each class table under its name.
/// The order does not matter: a class table finds its base class's table when it is used.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		AnimatedAlphaWrap.Register(L);
		AnimatedColorWrap.Register(L);
		AnimatedWidgetWrap.Register(L);
		BMFontWrap.Register(L);
		BattleEventCallbackWrap.Register(L);
		BillboardManagerWrap.Register(L);
		BillboardWrap.Register(L);
		BinaryHelperWrap.Register(L);
		ByteReaderWrap.Register(L);
		CalcCenterWrap.Register(L);
		CalvotorManagerWrap.Register(L);
		CameraCurveWrap.Register(L);
		ClientNetWrap.Register(L);
		EasySoundConfigWrap.Register(L);
		GameProductWrap.Register(L);
		GameRoleWrap.Register(L);
		GuildActorWrap.Register(L);
		LanguageSelectionWrap.Register(L);
		LoopScrollViewWrap.Register(L);
		MainGameWrap.Register(L);
		MainSceneControllerWrap.Register(L);
		MessageBoxWrap.Register(L);
		MusicManagerWrap.Register(L);
		PropertyBindingWrap.Register(L);
		PropertyReferenceWrap.Register(L);
		RealTimeWrap.Register(L);
		ResMgrWrap.Register(L);
		SpawnGroupWrap.Register(L);
		SpawnPrefabWrap.Register(L);
		StateStartWrap.Register(L);
		StateWrap.Register(L);
		UIButtonActivateWrap.Register(L);
		UIButtonKeysWrap.Register(L);
		UICenterOnClickWrap.Register(L);
		UIConfirmationBoxWrap.Register(L);
		UIConnectWrap.Register(L);
		UIDragCameraWrap.Register(L);
		UIDragDropContainerWrap.Register(L);
		UIGridLoopWrap.Register(L);
		UISavedOptionWrap.Register(L);
		UISpriteDataWrap.Register(L);
		UITextWrap.Register(L);
		UITimerWrap.Register(L);
		UIToggledComponentsWrap.Register(L);
	}
}

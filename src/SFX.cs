/*
 * Turns named game events into sound. OnEnable subscribes one handler per event name with
 * Messenger, and OnDisable removes the same pairs. Each handler plays an inspector-assigned
 * AudioClip on the single AudioSource attached to this object. Most handlers use PlayOneShot, so
 * effects overlap and never replace each other, while the dialog and car-steer handlers assign the
 * source's main clip and call Play, which restarts that one channel. Four events carry a string
 * that picks the clip: item pickups, phone keys, hotspots and dialog lines, the last loaded from
 * Resources by name. Start seeds the saved effects volume with a default and applies it, a later
 * volume event reapplies it, and that volume scales every sound the source plays.
 */
using UnityEngine;

/// <summary>
/// Needs an AudioSource on the same GameObject. Every handler fetches it with GetComponent on each
/// call rather than caching it, so a missing source shows up as a NullReferenceException at the
/// first sound or at Start, not when the scene loads.
/// </summary>
public class SFX : MonoBehaviour
{

	/// <summary>
	/// Clips assigned in the Unity inspector. A field left unassigned stays null, and its handler
	/// then passes null to PlayOneShot. Some are shared: drawerOpenFX serves two hotspots,
	/// actionCarDriveSteerFX serves both the steer and screech events, and dialogLineFX is
	/// overwritten by every dialog line, so any inspector value for it is replaced at the first
	/// line spoken.
	/// </summary>
	public AudioClip clickFX, speakerSoundFX, drivingActionCorrectFX, drivingActionWrongFX, drivingHitFX, drivingArrowFX,
					 jukeboxSongFX, jukeboxSongFailFX, bottlePickupFX, posterFX, airstreamopenFX, caropenFX,
					 carHudOpenFX, carkeysPickupFX, fuelTankFX, bottlePutFX, bottleCutFX, hatchetPickupFX,
					 antenaFixFX, penDrawFX, openGloveFX, phone1FX, phone2FX, phone3FX, phone4FX,
					 phone5FX, phone6FX, phone7FX, phone8FX, phone9FX, phone0FX, phoneAsteriskFX,
					 phonePoundFX, magnetTwoFX, hachetChopFX, antenaSprayFX, firePutFX, bricksMudFX, wetRagFX,
					 carCapsFX, ladderFX, boxFX, magnetPlaceFX, magnetRotateFX, drawerOpenFX, ductapePickupFX,
					 dialogLineFX, jarOpenFX, solvedFX, radioKnobFX, universalPickupFX, siluetButtonFX,
					 pocketOpenFX, paperPickupFX, whiteNoiseFX, universityNoiseFX, carIgnitionShortFX,
					 carIgnitionFullFX, footstepsFX, actionCarDriveFX, actionCarDriveSteerFX,
					 actionCarDriveBlowTireFX, actionCarDriveBumperHitFX, defaultFX, trashcanOpenFX,
					 trashcanCloseFX, pecaljkaMove, waterSplash, cashregisterFX, valveTireRepairFX, handleTireRepairFX,
					 buttonTireRepairFX, carFixingSkillsFX, carLugWrenchFX, pumpHandleFX, putCashregisterFX, getAshFX,
					 putSkilletFX, putSmolaFX, stirrSkilletFX, compressedAirFX, cutPatchFX, getSmolaFX, openManholeFX,
					 cutWiresFX, putTireRepairFX, putGlueFX, getCoinFX, jackhammerStartFX, tractorFallFX, windingKeyFX,
					 cutBunnyFX, putPlasticCupFX, putHandkerchiefFX, clearMarkerFX, putPaperClipFX, unlockMailboxFX,
					 slideDirtFX, uncoverInvisibleInkFX, activateComputerFX, putBookFX, chairMoveFX, touchFloorNumberFX,
					 openSafeFX, unlockLibraryFX, touchLetterFX, doorCreakFX, safeDialFX, bunnyFX, hitToolboxFX, openBasementFX,
					 wipeAshFX, insertJukeboxCoinFX, removeRoachesFX, removeCardboardFX, tapeWindowFX, openGateFX,
					 platesSlideFX, makeSlingshotFX, breakFenceFX, sharpenMachetteFX, cutIvyWallFX, removeRaftCoverFX,
					 winchFX, slingshotAimShootFX, goSlideFX, goKnockFX, assembleShovelFX, digFishHookFX, activateRecordPlayerFX,
					 liftStoneFX, putWineBottleFX, activatePassageFX, untieGabFX, sendGabMessageFX, activateBlackSphereFX,
					 activateUVLamsFX, activateVentilatorFX, gabSoundStrongerFX, nateProtectEarsFX, gabJustFineFX,
					 fridgeLockFX, robotFX, elevatorButtonFX, hologramFX, rocketFlyFX, rocketExplodeFX, rocketCountdownFX, coinDropFX,
					 putPlankFX, cutDrillCableFX, peelChocolateFX, lightDynamiteFX, mountChainFX, openBunkerLidFX, chargeLaserFX,
					 openCompartmentFX, takeMeatFX, takePiranhasFX, eatWoodenDoorFX, dissolveGlassFX, collectDissolvedGlassFX,
					 bunkerDoorFX, bunkerHandleFX, mapEngineFX, tabletVibrateFX, hoItemFoundFX, parrotFlapFX, parrotHitFX, pointsUpFX;

	/// <summary>
	/// Runs each time the object is enabled, before Start on the first enable, and is paired one
	/// for one with OnDisable. Event names are plain strings, so a sender's spelling must match
	/// these exactly, spaces and case included, for a handler here to be reached.
	/// </summary>
	void OnEnable()
	{
		Messenger.AddListener("click sfx", OnClickSFX);
        Messenger.AddListener("speaker sound sfx", OnSpeakerSoundSFX);
        Messenger.AddListener("driving action correct sfx", OnDrivingActionCorrectSFX);
        Messenger.AddListener("driving action wrong sfx", OnDrivingActionWrongSFX);
        Messenger.AddListener("driving hit sfx", OnDrivingHitSFX);
        Messenger.AddListener("driving arrow sfx", OnDrivingArrowSFX);
        Messenger.AddListener("jukebox song sfx", OnJukeboxSongSFX);
        Messenger.AddListener("jukebox song fail sfx", OnJukeboxSongFailSFX);
        // Carries no value. OnSFXVolumeUpdate rereads the stored preference, so a sender must save
        // the new volume before raising this event.
        Messenger.AddListener("update set sfx volume", OnSFXVolumeUpdate);
        // Messenger<string> events pass one argument that the handler uses to pick the clip, and
        // they are removed in OnDisable with the same generic form.
        Messenger<string>.AddListener("pickup", OnPickup);
        // Expects one keypad symbol per event; OnPhoneDial shows which strings make a sound.
        Messenger<string>.AddListener("phone dial", OnPhoneDial);

        Messenger.AddListener("airstream open sfx", OnAirstreamOpen);
        Messenger.AddListener("car open sfx", OnCarOpen);
        Messenger.AddListener("car hud open sfx", OnCarHudOpen);

        // Hotspot names that match none of the cases in OnHotspotSFX are accepted but stay silent.
        Messenger <string>. AddListener ("HotspotSFX", OnHotspotSFX);

        // Several names, such as this one, 'hachet chop', 'slingshot aim shoot', 'parrot flap',
        // 'parrot hit' and 'points up', drop the ' sfx' ending, and senders must use them exactly
        // as written.
        Messenger.AddListener("fuel tank", OnFuelTank);
		Messenger.AddListener("bottle put sfx", OnBottlePut);
		Messenger.AddListener("bottle cut sfx", OnBottleCut);
		// The 'antena cable sfx' event plays antenaFixFX, and 'antena rallanex40 sfx' below plays
		// antenaSprayFX, so the event names, handler names and clip names do not line up word for
		// word.
		Messenger.AddListener("antena cable sfx", OnAntenaFix);
		Messenger.AddListener("pen draw sfx", OnPenDraw);

		Messenger.AddListener("magnet2 sfx", OnMagnetTwo);
		Messenger.AddListener("hachet chop", OnHachet);
		Messenger.AddListener("antena rallanex40 sfx", OnAntenaSpray);
		Messenger.AddListener("fire put sfx", OnFirePut);
		Messenger.AddListener("bricks mud sfx", OnBricksMud);
		Messenger.AddListener("wet rag sfx", OnWetRag);
		Messenger.AddListener("car caps sfx", OnCarCaps);
		Messenger.AddListener("airstream ladder sfx", OnLadder);		
		Messenger.AddListener("box open sfx", OnBoxOpen);		
		Messenger.AddListener("fridge magnet place sfx", OnMagnetPlace);		
		Messenger.AddListener("fridge magnet rotate sfx", OnMagnetRotate);
        // Unlike the effects, this handler loads its clip at runtime and writes the clip length
        // into DialogManager, so it is the only registration whose work reaches outside this
        // component.
        Messenger<string>.AddListener("speak dialog", OnDialogTalk);
        Messenger.AddListener("jar open sfx", OnJarOpen);
        Messenger.AddListener("solved sfx", OnSolved);
        Messenger.AddListener("radio knob sfx", OnRadioKnob);
        Messenger.AddListener("siluet button sfx", OnSiluetButton);
        Messenger.AddListener("pocket open sfx", OnPocketOpen);
        Messenger.AddListener("white noise sfx", OnWhiteNoise);
        Messenger.AddListener("university noise sfx", OnUniversityNoise);
        Messenger.AddListener("car ignition short sfx", OnShortIgnition);
        Messenger.AddListener("car ignition full sfx", OnFullIgnition);
        Messenger.AddListener("footsteps sfx", OnFootsteps);
        Messenger.AddListener("action car drive sfx", OnActionCarDrive);
        Messenger.AddListener("action car steer sfx", OnActionCarSteer);
        Messenger.AddListener("action car blow sfx", OnActionCarBlow);
        Messenger.AddListener("action car bumper sfx", OnActionCarBumperHit);
        Messenger.AddListener("default sfx", OnDefaultSFX);
        Messenger.AddListener("trashcan open sfx", OnTrashcanOpenSFX);
        Messenger.AddListener("trashcan close sfx", OnTrashcanCloseSFX);
        // Plays the same clip as 'action car steer sfx', but as a one-shot, so it overlaps other
        // sounds instead of taking over the main clip.
        Messenger.AddListener("screech sfx", OnScreechSFX);
        Messenger.AddListener("valve tire repair sfx", OnValveTireRepairSFX);
        Messenger.AddListener("handle tire repair sfx", OnHandleTireRepairSFX);
        Messenger.AddListener("button tire repair sfx", OnButtonTireRepairSFX);
        Messenger.AddListener("pecaljka move sfx", OnPecaljkaMoveSFX);
        Messenger.AddListener("water splash sfx", OnWaterSplashSFX);
        Messenger.AddListener("cashregister sfx", OnCashregisterSFX);
        Messenger.AddListener("car fixing skills sfx", OnCarFixingSkillsSFX);
        Messenger.AddListener("car lug wrench sfx", OnCarLugWrenchSFX);
        Messenger.AddListener("pump handle sfx", OnPumpHandleSFX);
        Messenger.AddListener("put cashregister sfx", OnPutCashregisterSFX);
        Messenger.AddListener("get ash sfx", OnGetAshSFX);
        Messenger.AddListener("put skillet sfx", OnPutIronSkilletSFX);
        Messenger.AddListener("put smola sfx", OnPutSmolaSFX);
        // 'use scoop sfx' plays stirrSkilletFX; no field carries a scoop name.
        Messenger.AddListener("use scoop sfx", OnUseScoopSFX);
        Messenger.AddListener("compressed air sfx", OnCompressedAirSFX);
        Messenger.AddListener("cut patch sfx", OnCutPatchSFX);
        Messenger.AddListener("get smola sfx", OnGetSmolaSFX);
        Messenger.AddListener("open manhole sfx", OnOpenManholeSFX);
        Messenger.AddListener("cut wires sfx", OnCutWiresSFX);
        Messenger.AddListener("put tire repair sfx", OnPutTireRepairSFX);
        Messenger.AddListener("put glue sfx", OnPutGlueSFX);
        Messenger.AddListener("get coin sfx", OnGetCoinSFX);
        Messenger.AddListener("jackhammer start sfx", OnJackhammerStartSFX);
        Messenger.AddListener("tractor fall sfx", OnTractorFallSFX);
        Messenger.AddListener("winding key sfx", OnWindingKeySFX);
        Messenger.AddListener("cut bunny sfx", OnCutBunnySFX);
        Messenger.AddListener("put plastic cup sfx", OnPutPlasticCupSFX);
        Messenger.AddListener("put handkerchief sfx", OnPutHandkerchiefSFX);
        Messenger.AddListener("clear marker sfx", OnClearMarkerSFX);
        Messenger.AddListener("put paperclip sfx", OnPutPaperclipSFX);
        Messenger.AddListener("unlock mailbox sfx", OnUnlockMailboxSFX);
        Messenger.AddListener("slide dirt sfx", OnSlideDirtSFX);
        Messenger.AddListener("uncover invisible ink sfx", OnUncoverInvisibleInkSFX);
        Messenger.AddListener("activate computer sfx", OnActivateComputerSFX);
        Messenger.AddListener("put book sfx", OnPutBookSFX);
        Messenger.AddListener("chair move sfx", OnChairMoveSFX);
        Messenger.AddListener("touch floor number sfx", OnTouchFloorNumberSFX);
        Messenger.AddListener("open safe sfx", OnOpenSafeSFX);
        Messenger.AddListener("unlock library sfx", OnUnlockLibrarySFX);
        Messenger.AddListener("touch letter sfx", OnTouchLetterSFX);
        Messenger.AddListener("door creak sfx", OnDoorCreakSFX);
        Messenger.AddListener("safe dial sfx", OnSafeDialSFX);
        Messenger.AddListener("bunny sfx", OnBunnySFX);
        Messenger.AddListener("hit toolbox sfx", OnHitToolboxSFX);
        Messenger.AddListener("open basement sfx", OnOpenBasementSFX);
        Messenger.AddListener("wipe ash sfx", OnWipeAshSFX);
        Messenger.AddListener("insert jukebox coin sfx", OnInsertJukeboxCoinSFX);
        Messenger.AddListener("remove roaches sfx", OnRemoveRoachesSFX);
        Messenger.AddListener("remove cardboard sfx", OnRemoveCardboardSFX);
        Messenger.AddListener("tape window sfx", OnTapeWindowSFX);
        Messenger.AddListener("open gate sfx", OnOpenGateSFX);
        Messenger.AddListener("plates slide sfx", OnPlatesSlideSFX);
        Messenger.AddListener("make slingshot sfx", OnMakeSlingshotSFX);
        Messenger.AddListener("break fence sfx", OnBreakFenceSFX);
        Messenger.AddListener("sharpen machette sfx", OnSharpenMachetteSFX);
        Messenger.AddListener("cut ivy wall sfx", OnCutIvyWallSFX);
        Messenger.AddListener("remove raft cover sfx", OnRemoveRaftCoverSFX);
        Messenger.AddListener("winch sfx", OnWinchSFX);
        Messenger.AddListener("slingshot aim shoot", OnSlingshotAimShootSFX);
        Messenger.AddListener("go slide sfx", OnGoSlideSFX);
        Messenger.AddListener("go knock sfx", OnGoKnockSFX);
        Messenger.AddListener("assemble shovel sfx", OnAssembleShovelSFX);
        Messenger.AddListener("dig fish hook sfx", OnDigFishHookSFX);
        Messenger.AddListener("activate record player sfx", OnActivateRecordPlayerSFX);
        Messenger.AddListener("lift stone sfx", OnLiftStoneSFX);
        Messenger.AddListener("put wine bottle sfx", OnPutWineBottleSFX);
        Messenger.AddListener("activate passage sfx", OnActivatePassageSFX);
        Messenger.AddListener("untie gab sfx", OnUntieGabSFX);
        Messenger.AddListener("send gab sfx", OnSendGabSFX);
        Messenger.AddListener("activate black sphere sfx", OnActivateBlackSphereSFX);
        Messenger.AddListener("activate uv lamps sfx", OnActivateUVLampsSFX);
        Messenger.AddListener("activate ventilator sfx", OnActivateVentilatorSFX);
        Messenger.AddListener("gab sound stronger sfx", OnGabSoundStrongerSFX);
        Messenger.AddListener("nate protect ears sfx", OnNateProtectEarsSFX);
        Messenger.AddListener("gab just fine sfx", OnGabJustFineSFX);
        Messenger.AddListener("fridge lock sfx", OnFridgeLockSFX);
        Messenger.AddListener("robot sfx", OnRobotSFX);
        Messenger.AddListener("elevator button sfx", OnElevatorButtonSFX);
        Messenger.AddListener("hologram sfx", OnHologramSFX);
        Messenger.AddListener("rocket fly sfx", OnRocketFlySFX);
        Messenger.AddListener("rocket explode sfx", OnRocketExplodeSFX);
        Messenger.AddListener("rocket countdown sfx", OnRocketCountdownSFX);
        Messenger.AddListener("coin drop sfx", OnCoinDrop);
        Messenger.AddListener("put plank sfx", OnPutPlankSFX);
        Messenger.AddListener("cut drill cable sfx", OnCutDrillCableSFX);
        Messenger.AddListener("peel chocolate sfx", OnPeelChocolateSFX);
        Messenger.AddListener("light dynamite sfx", OnLightDynamiteSFX);
        Messenger.AddListener("mount chain sfx", OnMountChainSFX);
        Messenger.AddListener("open bunker lid sfx", OnOpenBunkerLidSFX);
        Messenger.AddListener("charge laser sfx", OnChargeLaserSFX);
        Messenger.AddListener("open compartment sfx", OnOpenCompartmentSFX);
        Messenger.AddListener("take meat sfx", OnTakeMeatSFX);
        Messenger.AddListener("take piranhas sfx", OnTakePiranhasSFX);
        Messenger.AddListener("eat wooden door sfx", OnEatWoodenDoorSFX);
        Messenger.AddListener("dissolve glass sfx", OnDissolveGlassSFX);
        Messenger.AddListener("collect dissolved glass sfx", OnCollectDissolvedGlassSFX);
        Messenger.AddListener("bunker door sfx", OnBunkerDoorSFX);
        Messenger.AddListener("bunker handle sfx", OnBunkerHandleSFX);
        Messenger.AddListener("map engine sfx", OnMapEngineSFX);
        Messenger.AddListener("tablet vibrate sfx", OnTabletVibrateSFX);
        Messenger.AddListener("ho item found sfx", OnHoItemFoundSFX);

        // The parrot events are bound to the plainly named handlers OnFlap and OnHit.
        Messenger.AddListener("parrot flap", OnFlap);
        Messenger.AddListener("parrot hit", OnHit);

        Messenger.AddListener("points up", OnPointsUp);
    }

	/// <summary>
	/// Mirrors OnEnable event by event, so a disabled or destroyed object leaves no handler
	/// registered. Any event added to OnEnable needs its removal here with the same name, the same
	/// handler and the same generic form.
	/// </summary>
	void OnDisable()
	{
		Messenger.RemoveListener("click sfx", OnClickSFX);
        Messenger.RemoveListener("speaker sound sfx", OnSpeakerSoundSFX);
        Messenger.RemoveListener("driving action correct sfx", OnDrivingActionCorrectSFX);
        Messenger.RemoveListener("driving action wrong sfx", OnDrivingActionWrongSFX);
        Messenger.RemoveListener("driving hit sfx", OnDrivingHitSFX);
        Messenger.RemoveListener("driving arrow sfx", OnDrivingArrowSFX);
        Messenger.RemoveListener("jukebox song sfx", OnJukeboxSongSFX);
        Messenger.RemoveListener("jukebox song fail sfx", OnJukeboxSongFailSFX);
        Messenger.RemoveListener("update set sfx volume", OnSFXVolumeUpdate);
        Messenger<string>.RemoveListener("pickup", OnPickup);

        Messenger.RemoveListener("airstream open sfx", OnAirstreamOpen);
        Messenger.RemoveListener("car open sfx", OnCarOpen);
        Messenger.RemoveListener("car hud open sfx", OnCarHudOpen);

        Messenger<string>.RemoveListener("HotspotSFX", OnHotspotSFX);

        Messenger.RemoveListener("fuel tank", OnFuelTank);
        Messenger.RemoveListener("bottle put sfx", OnBottlePut);
        Messenger.RemoveListener("bottle cut sfx", OnBottleCut);
        Messenger.RemoveListener("antena cable sfx", OnAntenaFix);
        Messenger.RemoveListener("pen draw sfx", OnPenDraw);
        // Removed here rather than beside the 'pickup' removal. Each call names its own event and
        // handler, so its place in the list does not pair it with anything.
        Messenger<string>.RemoveListener("phone dial", OnPhoneDial);

        Messenger.RemoveListener("magnet2 sfx", OnMagnetTwo);
        Messenger.RemoveListener("hachet chop", OnHachet);
        Messenger.RemoveListener("antena rallanex40 sfx", OnAntenaSpray);
        Messenger.RemoveListener("fire put sfx", OnFirePut);
        Messenger.RemoveListener("bricks mud sfx", OnBricksMud);
        Messenger.RemoveListener("wet rag sfx", OnWetRag);
        Messenger.RemoveListener("car caps sfx", OnCarCaps);
        Messenger.RemoveListener("airstream ladder sfx", OnLadder);		
		Messenger.RemoveListener("box open sfx", OnBoxOpen);		
		Messenger.RemoveListener("fridge magnet place sfx", OnMagnetPlace);		
		Messenger.RemoveListener("fridge magnet rotate sfx", OnMagnetRotate);
        Messenger<string>.RemoveListener("speak dialog", OnDialogTalk);
        Messenger.RemoveListener("jar open sfx", OnJarOpen);
        Messenger.RemoveListener("solved sfx", OnSolved);
        Messenger.RemoveListener("radio knob sfx", OnRadioKnob);
        Messenger.RemoveListener("siluet button sfx", OnSiluetButton);
        Messenger.RemoveListener("pocket open sfx", OnPocketOpen);
        Messenger.RemoveListener("white noise sfx", OnWhiteNoise);
        Messenger.RemoveListener("university noise sfx", OnUniversityNoise);
        Messenger.RemoveListener("car ignition short sfx", OnShortIgnition);
        Messenger.RemoveListener("car ignition full sfx", OnFullIgnition);
        Messenger.RemoveListener("footsteps sfx", OnFootsteps);
        Messenger.RemoveListener("action car drive sfx", OnActionCarDrive);
        Messenger.RemoveListener("action car steer sfx", OnActionCarSteer);
        Messenger.RemoveListener("action car blow sfx", OnActionCarBlow);
        Messenger.RemoveListener("action car bumper sfx", OnActionCarBumperHit);
        Messenger.RemoveListener("default sfx", OnDefaultSFX);
        Messenger.RemoveListener("trashcan open sfx", OnTrashcanOpenSFX);
        Messenger.RemoveListener("trashcan close sfx", OnTrashcanCloseSFX);
        Messenger.RemoveListener("screech sfx", OnScreechSFX);
        Messenger.RemoveListener("valve tire repair sfx", OnValveTireRepairSFX);
        Messenger.RemoveListener("handle tire repair sfx", OnHandleTireRepairSFX);
        Messenger.RemoveListener("button tire repair sfx", OnButtonTireRepairSFX);
        Messenger.RemoveListener("pecaljka move sfx", OnPecaljkaMoveSFX);
        Messenger.RemoveListener("water splash sfx", OnWaterSplashSFX);
        Messenger.RemoveListener("cashregister sfx", OnCashregisterSFX);
        Messenger.RemoveListener("car fixing skills sfx", OnCarFixingSkillsSFX);
        Messenger.RemoveListener("car lug wrench sfx", OnCarLugWrenchSFX);
        Messenger.RemoveListener("pump handle sfx", OnPumpHandleSFX);
        Messenger.RemoveListener("put cashregister sfx", OnPutCashregisterSFX);
        Messenger.RemoveListener("get ash sfx", OnGetAshSFX);
        Messenger.RemoveListener("put skillet sfx", OnPutIronSkilletSFX);
        Messenger.RemoveListener("put smola sfx", OnPutSmolaSFX);
        Messenger.RemoveListener("use scoop sfx", OnUseScoopSFX);
        Messenger.RemoveListener("compressed air sfx", OnCompressedAirSFX);
        Messenger.RemoveListener("cut patch sfx", OnCutPatchSFX);
        Messenger.RemoveListener("get smola sfx", OnGetSmolaSFX);
        Messenger.RemoveListener("open manhole sfx", OnOpenManholeSFX);
        Messenger.RemoveListener("cut wires sfx", OnCutWiresSFX);
        Messenger.RemoveListener("put tire repair sfx", OnPutTireRepairSFX);
        Messenger.RemoveListener("put glue sfx", OnPutGlueSFX);
        Messenger.RemoveListener("get coin sfx", OnGetCoinSFX);
        Messenger.RemoveListener("jackhammer start sfx", OnJackhammerStartSFX);
        Messenger.RemoveListener("tractor fall sfx", OnTractorFallSFX);
        Messenger.RemoveListener("winding key sfx", OnWindingKeySFX);
        Messenger.RemoveListener("cut bunny sfx", OnCutBunnySFX);
        Messenger.RemoveListener("put plastic cup sfx", OnPutPlasticCupSFX);
        Messenger.RemoveListener("put handkerchief sfx", OnPutHandkerchiefSFX);
        Messenger.RemoveListener("clear marker sfx", OnClearMarkerSFX);
        Messenger.RemoveListener("put paperclip sfx", OnPutPaperclipSFX);
        Messenger.RemoveListener("unlock mailbox sfx", OnUnlockMailboxSFX);
        Messenger.RemoveListener("slide dirt sfx", OnSlideDirtSFX);
        Messenger.RemoveListener("uncover invisible ink sfx", OnUncoverInvisibleInkSFX);
        Messenger.RemoveListener("activate computer sfx", OnActivateComputerSFX);
        Messenger.RemoveListener("put book sfx", OnPutBookSFX);
        Messenger.RemoveListener("chair move sfx", OnChairMoveSFX);
        Messenger.RemoveListener("touch floor number sfx", OnTouchFloorNumberSFX);
        Messenger.RemoveListener("open safe sfx", OnOpenSafeSFX);
        Messenger.RemoveListener("unlock library sfx", OnUnlockLibrarySFX);
        Messenger.RemoveListener("touch letter sfx", OnTouchLetterSFX);
        Messenger.RemoveListener("door creak sfx", OnDoorCreakSFX);
        Messenger.RemoveListener("safe dial sfx", OnSafeDialSFX);
        Messenger.RemoveListener("bunny sfx", OnBunnySFX);
        Messenger.RemoveListener("hit toolbox sfx", OnHitToolboxSFX);
        Messenger.RemoveListener("open basement sfx", OnOpenBasementSFX);
        Messenger.RemoveListener("wipe ash sfx", OnWipeAshSFX);
        Messenger.RemoveListener("insert jukebox coin sfx", OnInsertJukeboxCoinSFX);
        Messenger.RemoveListener("remove roaches sfx", OnRemoveRoachesSFX);
        Messenger.RemoveListener("remove cardboard sfx", OnRemoveCardboardSFX);
        Messenger.RemoveListener("tape window sfx", OnTapeWindowSFX);
        Messenger.RemoveListener("open gate sfx", OnOpenGateSFX);
        Messenger.RemoveListener("plates slide sfx", OnPlatesSlideSFX);
        Messenger.RemoveListener("make slingshot sfx", OnMakeSlingshotSFX);
        Messenger.RemoveListener("break fence sfx", OnBreakFenceSFX);
        Messenger.RemoveListener("sharpen machette sfx", OnSharpenMachetteSFX);
        Messenger.RemoveListener("cut ivy wall sfx", OnCutIvyWallSFX);
        Messenger.RemoveListener("remove raft cover sfx", OnRemoveRaftCoverSFX);
        Messenger.RemoveListener("winch sfx", OnWinchSFX);
        Messenger.RemoveListener("slingshot aim shoot", OnSlingshotAimShootSFX);
        Messenger.RemoveListener("go slide sfx", OnGoSlideSFX);
        Messenger.RemoveListener("go knock sfx", OnGoKnockSFX);
        Messenger.RemoveListener("assemble shovel sfx", OnAssembleShovelSFX);
        Messenger.RemoveListener("dig fish hook sfx", OnDigFishHookSFX);
        Messenger.RemoveListener("activate record player sfx", OnActivateRecordPlayerSFX);
        Messenger.RemoveListener("lift stone sfx", OnLiftStoneSFX);
        Messenger.RemoveListener("put wine bottle sfx", OnPutWineBottleSFX);
        Messenger.RemoveListener("activate passage sfx", OnActivatePassageSFX);
        Messenger.RemoveListener("untie gab sfx", OnUntieGabSFX);
        Messenger.RemoveListener("send gab sfx", OnSendGabSFX);
        Messenger.RemoveListener("activate black sphere sfx", OnActivateBlackSphereSFX);
        Messenger.RemoveListener("activate uv lamps sfx", OnActivateUVLampsSFX);
        Messenger.RemoveListener("activate ventilator sfx", OnActivateVentilatorSFX);
        Messenger.RemoveListener("gab sound stronger sfx", OnGabSoundStrongerSFX);
        Messenger.RemoveListener("nate protect ears sfx", OnNateProtectEarsSFX);
        Messenger.RemoveListener("gab just fine sfx", OnGabJustFineSFX);
        Messenger.RemoveListener("fridge lock sfx", OnFridgeLockSFX);
        Messenger.RemoveListener("robot sfx", OnRobotSFX);
        Messenger.RemoveListener("elevator button sfx", OnElevatorButtonSFX);
        Messenger.RemoveListener("hologram sfx", OnHologramSFX);
        Messenger.RemoveListener("rocket fly sfx", OnRocketFlySFX);
        Messenger.RemoveListener("rocket explode sfx", OnRocketExplodeSFX);
        Messenger.RemoveListener("rocket countdown sfx", OnRocketCountdownSFX);
        Messenger.RemoveListener("coin drop sfx", OnCoinDrop);
        Messenger.RemoveListener("put plank sfx", OnPutPlankSFX);
        Messenger.RemoveListener("cut drill cable sfx", OnCutDrillCableSFX);
        Messenger.RemoveListener("peel chocolate sfx", OnPeelChocolateSFX);
        Messenger.RemoveListener("light dynamite sfx", OnLightDynamiteSFX);
        Messenger.RemoveListener("mount chain sfx", OnMountChainSFX);
        Messenger.RemoveListener("open bunker lid sfx", OnOpenBunkerLidSFX);
        Messenger.RemoveListener("charge laser sfx", OnChargeLaserSFX);
        Messenger.RemoveListener("open compartment sfx", OnOpenCompartmentSFX);
        Messenger.RemoveListener("take meat sfx", OnTakeMeatSFX);
        Messenger.RemoveListener("take piranhas sfx", OnTakePiranhasSFX);
        Messenger.RemoveListener("eat wooden door sfx", OnEatWoodenDoorSFX);
        Messenger.RemoveListener("dissolve glass sfx", OnDissolveGlassSFX);
        Messenger.RemoveListener("collect dissolved glass sfx", OnCollectDissolvedGlassSFX);
        Messenger.RemoveListener("bunker door sfx", OnBunkerDoorSFX);
        Messenger.RemoveListener("bunker handle sfx", OnBunkerHandleSFX);
        Messenger.RemoveListener("map engine sfx", OnMapEngineSFX);
        Messenger.RemoveListener("tablet vibrate sfx", OnTabletVibrateSFX);
        Messenger.RemoveListener("ho item found sfx", OnHoItemFoundSFX);
        // Matches the parrot registrations; the 'points up' removal follows, keeping every
        // OnEnable entry accounted for.
        Messenger.RemoveListener("parrot flap", OnFlap);
        Messenger.RemoveListener("parrot hit", OnHit);

        Messenger.RemoveListener("points up", OnPointsUp);

    }

	/// <summary>
	/// Runs once, after the first OnEnable, so events can already reach the handlers before the
	/// saved volume is applied; until then the source plays at its inspector volume.
	/// </summary>
	void Start ()
	{
		// On a first run no value is saved, so '1.00' is written as full volume; later runs keep
		// whatever value was saved last.
		if(!TAMCXML.HasKey("GameSFXVolume"))
		{
			TAMCXML.SetPrefs("GameSFXVolume","1.00");
		}
		// The preference is stored as text and parsed here: '0.40' gives volume 0.4, which scales
		// every one-shot and Play call on this source. Unity clamps AudioSource.volume to the
		// range 0 to 1, so a stored '1.50' plays at 1. A value that is not a number makes
		// float.Parse throw a FormatException, and the volume is left unchanged.
		GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
	}


    //Pickups
    void OnPickup(string Item)
    {
        // Checks the item name in order with exact, case-sensitive string comparison, and the
        // first match wins. Anything else, including null or 'Bottle' with a capital letter, falls
        // through to universalPickupFX, so every pickup event makes some sound.
        if (Item == "bottle")
        {
            GetComponent<AudioSource>().PlayOneShot(bottlePickupFX);
        }
        else if (Item == "car_keys")
        {
            // 'car_keys' must keep its underscore; 'car keys' with a space gets the universal
            // clip.
            GetComponent<AudioSource>().PlayOneShot(carkeysPickupFX);
        }
        else if (Item == "hatchet")
        {
            GetComponent<AudioSource>().PlayOneShot(hatchetPickupFX);
        }
        else if (Item == "ductape")
        {
            GetComponent<AudioSource>().PlayOneShot(ductapePickupFX);
        }
        else if (Item == "paper")
        {
            GetComponent<AudioSource>().PlayOneShot(paperPickupFX);
        }
        else
        {
            GetComponent<AudioSource>().PlayOneShot(universalPickupFX);
        }
    }

    /// <summary>
    /// Each symbol is tested with its own if rather than else-if, but the cases are distinct
    /// strings, so at most one clip plays per event. A multi-character string such as '12' or an
    /// empty string matches nothing and is silent, so callers raise one event per key pressed.
    /// </summary>
    void OnPhoneDial(string number)
    {

        if (number == "1")
        {
            GetComponent<AudioSource>().PlayOneShot(phone1FX);
        }
        if (number == "2")
        {
            GetComponent<AudioSource>().PlayOneShot(phone2FX);
        }
        if (number == "3")
        {
            GetComponent<AudioSource>().PlayOneShot(phone3FX);
        }
        if (number == "4")
        {
            GetComponent<AudioSource>().PlayOneShot(phone4FX);
        }
        if (number == "5")
        {
            GetComponent<AudioSource>().PlayOneShot(phone5FX);
        }
        if (number == "6")
        {
            GetComponent<AudioSource>().PlayOneShot(phone6FX);
        }
        if (number == "7")
        {
            GetComponent<AudioSource>().PlayOneShot(phone7FX);
        }
        if (number == "8")
        {
            GetComponent<AudioSource>().PlayOneShot(phone8FX);
        }
        if (number == "9")
        {
            GetComponent<AudioSource>().PlayOneShot(phone9FX);
        }
        if (number == "0")
        {
            GetComponent<AudioSource>().PlayOneShot(phone0FX);
        }
        // '*' and '#' complete the twelve keys; any other symbol falls through every test.
        if (number == "*")
        {
            GetComponent<AudioSource>().PlayOneShot(phoneAsteriskFX);
        }
        if (number == "#")
        {
            GetComponent<AudioSource>().PlayOneShot(phonePoundFX);
        }

        
    }

    /// <summary>
    /// Like the dial handler, this tests every case with independent ifs and plays nothing for an
    /// unknown hotspot name. At most one case can match because the names differ.
    /// </summary>
    void OnHotspotSFX(string Hotspot) {
        if (Hotspot == "hotspot_poster")
        {
            GetComponent<AudioSource>().PlayOneShot(posterFX);
        }
        // The compartment hotspot plays openGloveFX, while the 'open compartment sfx' event plays
        // openCompartmentFX, so the two paths use different clips.
        if (Hotspot == "hotspot_open_compartment")
        {
            GetComponent<AudioSource>().PlayOneShot(openGloveFX);
        }
        if (Hotspot == "hotspot_fioka_open")
        {
            GetComponent<AudioSource>().PlayOneShot(drawerOpenFX);
        }

        // The door-close hotspot reuses drawerOpenFX. Giving it its own clip means adding a field
        // and changing only this case.
        if (Hotspot == "hotspot_door_close")
        {
            GetComponent<AudioSource>().PlayOneShot(drawerOpenFX);
        }

    }

    /// <summary>
    /// Loads the line by name on every call, with no caching. For example, a line named 'intro_01'
    /// is looked up as Dialogs/intro_01 under any Resources folder, without a file extension. The
    /// clip becomes the source's main clip and is started with Play, so a new line restarts that
    /// channel and replaces a steer clip set by OnActionCarSteer, while one-shot effects keep
    /// sounding.
    /// </summary>
    void OnDialogTalk(string dialogLine) {
        // Resources.Load returns null when no asset exists at the path, and the 'as' cast also
        // yields null if the asset is not an AudioClip, so a bad name ends up as a null clip
        // rather than an exception.
        dialogLineFX = Resources.Load("Dialogs/" + dialogLine,
            typeof(AudioClip)) as AudioClip;

        GetComponent<AudioSource>().clip = dialogLineFX;
        // Only a clip that loaded updates the pause, so after a missing line talkingPause keeps
        // the value from the previous line.
        if (GetComponent<AudioSource>().clip != null)
        {
            // Hands the clip length in seconds to DialogManager; a 3.2 second line sets
            // talkingPause to 3.2. GameObject.Find searches by exact name on every call, and if no
            // active object is named DialogManager, the chained call throws a
            // NullReferenceException before Play runs.
            GameObject.Find("DialogManager").GetComponent<DialogManager>().talkingPause = GetComponent<AudioSource>().clip.length;
        }

        // Runs even when the load failed, and the source then holds a null main clip for this
        // call.
        GetComponent<AudioSource>().Play();

    }

    /// <summary>
    /// This and each parameterless handler below play one fixed clip with PlayOneShot, which leaves
    /// the source's main clip and its playback alone and lets repeated events overlap; three fast
    /// clicks give three overlapping click sounds. Loudness is the source volume set by Start or
    /// OnSFXVolumeUpdate.
    /// </summary>
    void OnClickSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(clickFX);
    }

    void OnSpeakerSoundSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(speakerSoundFX);
    }

    void OnDrivingActionCorrectSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(drivingActionCorrectFX);
    }

    void OnDrivingActionWrongSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(drivingActionWrongFX);
    }

    void OnDrivingHitSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(drivingHitFX);
    }

    void OnDrivingArrowSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(drivingArrowFX);
    }

    /// <summary>
    /// The jukebox pair plays as one-shots too, so a song clip started here is not stopped by a
    /// later fail clip; both would sound together.
    /// </summary>
    void OnJukeboxSongSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(jukeboxSongFX);
    }

    void OnJukeboxSongFailSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(jukeboxSongFailFX);
    }

    void OnPoster()
    {
        GetComponent<AudioSource>().PlayOneShot(posterFX);
    }

    /// <summary>
    /// Bound to 'airstream open sfx'; the airstream ladder event has its own handler, OnLadder.
    /// </summary>
    void OnAirstreamOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(airstreamopenFX);
    }

    void OnCarOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(caropenFX);
    }

    void OnCarHudOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(carHudOpenFX);
    }

    void OnFuelTank()
    {
        GetComponent<AudioSource>().PlayOneShot(fuelTankFX);
    }

    void OnBottlePut()
    {
        GetComponent<AudioSource>().PlayOneShot(bottlePutFX);
    }

    void OnBottleCut()
    {
        GetComponent<AudioSource>().PlayOneShot(bottleCutFX);
    }

    void OnAntenaFix()
    {
        GetComponent<AudioSource>().PlayOneShot(antenaFixFX);
    }

    void OnAntenaSpray()
    {
        GetComponent<AudioSource>().PlayOneShot(antenaSprayFX);
    }

    void OnPenDraw()
    {
        GetComponent<AudioSource>().PlayOneShot(penDrawFX);
    }

    /// <summary>
    /// Answers the 'magnet2 sfx' event.
    /// </summary>
    void OnMagnetTwo()
    {
        GetComponent<AudioSource>().PlayOneShot(magnetTwoFX);
    }

    /// <summary>
    /// Answers 'hachet chop' and plays hachetChopFX. The pickup clip chosen in OnPickup is the
    /// separately spelled hatchetPickupFX.
    /// </summary>
    void OnHachet()
    {
        GetComponent<AudioSource>().PlayOneShot(hachetChopFX);
    }

    void OnFirePut()
    {
        GetComponent<AudioSource>().PlayOneShot(firePutFX);
    }

    void OnBricksMud()
    {
        GetComponent<AudioSource>().PlayOneShot(bricksMudFX);
    }

    void OnWetRag()
    {
        GetComponent<AudioSource>().PlayOneShot(wetRagFX);
    }

    void OnCarCaps()
    {
        GetComponent<AudioSource>().PlayOneShot(carCapsFX);
    }

    /// <summary>
    /// Answers 'airstream ladder sfx' and plays ladderFX.
    /// </summary>
    void OnLadder()
    {
        GetComponent<AudioSource>().PlayOneShot(ladderFX);
    }

    /// <summary>
    /// Answers 'box open sfx' and plays boxFX.
    /// </summary>
    void OnBoxOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(boxFX);
    }

    /// <summary>
    /// The two fridge magnet events, place and rotate, are bound to this handler and the next one.
    /// </summary>
    void OnMagnetPlace()
    {
        GetComponent<AudioSource>().PlayOneShot(magnetPlaceFX);
    }

    void OnMagnetRotate()
    {
        GetComponent<AudioSource>().PlayOneShot(magnetRotateFX);
    }

    void OnJarOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(jarOpenFX);
    }
    void OnSolved()
    {
        GetComponent<AudioSource>().PlayOneShot(solvedFX);
    }

    void OnRadioKnob()
    {
        GetComponent<AudioSource>().PlayOneShot(radioKnobFX);
    }

    void OnSiluetButton()
    {
        GetComponent<AudioSource>().PlayOneShot(siluetButtonFX);
    }


    void OnPocketOpen()
    {
        GetComponent<AudioSource>().PlayOneShot(pocketOpenFX);
    }

    void OnWhiteNoise()
    {
        GetComponent<AudioSource>().PlayOneShot(whiteNoiseFX);
    }

    void OnUniversityNoise()
    {
        GetComponent<AudioSource>().PlayOneShot(universityNoiseFX);
    }

    void OnShortIgnition()
    {
        GetComponent<AudioSource>().PlayOneShot(carIgnitionShortFX);
    }

    void OnFullIgnition()
    {
        GetComponent<AudioSource>().PlayOneShot(carIgnitionFullFX);
    }

    void OnFootsteps()
    {
        GetComponent<AudioSource>().PlayOneShot(footstepsFX);
    }

    void OnActionCarDrive()
    {
        GetComponent<AudioSource>().PlayOneShot(actionCarDriveFX);
    }

    /// <summary>
    /// Unlike its neighbours, this sets the main clip and calls Play, so a repeated steer event
    /// restarts the clip from the beginning instead of stacking copies, and it replaces a dialog
    /// line that OnDialogTalk put on the same source. Whether the clip loops depends on the
    /// source's loop setting, which this code never changes.
    /// </summary>
    void OnActionCarSteer()
    {
        GetComponent<AudioSource>().clip = actionCarDriveSteerFX;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Same clip as the steer handler, but as a one-shot: copies overlap and the main clip is left
    /// alone.
    /// </summary>
    void OnScreechSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(actionCarDriveSteerFX);
    }

    void OnActionCarBlow()
    {
        GetComponent<AudioSource>().PlayOneShot(actionCarDriveBlowTireFX);
    }

    void OnActionCarBumperHit()
    {
        GetComponent<AudioSource>().PlayOneShot(actionCarDriveBumperHitFX);
    }

    /// <summary>
    /// Plays defaultFX only for the 'default sfx' event. It is separate from the universalPickupFX
    /// fallback in OnPickup, and unknown hotspot or phone strings never reach it.
    /// </summary>
    void OnDefaultSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(defaultFX);
    }

    void OnTrashcanOpenSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(trashcanOpenFX);
    }


    void OnTrashcanCloseSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(trashcanCloseFX);
    }

    void OnCarLugWrenchSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(carLugWrenchFX);
    }


    void OnValveTireRepairSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(valveTireRepairFX);
    }

    void OnHandleTireRepairSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(handleTireRepairFX);
    }

    void OnButtonTireRepairSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonTireRepairFX);
    }

    void OnCarFixingSkillsSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(carFixingSkillsFX);
    }

    /// <summary>
    /// The field pecaljkaMove has no FX ending, and neither does waterSplash below; the inspector
    /// lists them under those names.
    /// </summary>
    void OnPecaljkaMoveSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(pecaljkaMove);
    }

    void OnWaterSplashSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(waterSplash);
    }


    void OnCashregisterSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(cashregisterFX);
    }

    void OnPumpHandleSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(pumpHandleFX);
    }

    void OnPutCashregisterSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putCashregisterFX);
    }

    void OnGetAshSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(getAshFX);
    }

    /// <summary>
    /// Answers 'put skillet sfx' with putSkilletFX.
    /// </summary>
    void OnPutIronSkilletSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putSkilletFX);
    }

    void OnPutSmolaSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putSmolaFX);
    }

    /// <summary>
    /// Answers 'use scoop sfx' with stirrSkilletFX, so the event name and the clip name differ.
    /// </summary>
    void OnUseScoopSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(stirrSkilletFX);
    }

    void OnCompressedAirSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(compressedAirFX);
    }

    void OnCutPatchSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(cutPatchFX);
    }

    void OnGetSmolaSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(getSmolaFX);
    }

    void OnOpenManholeSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(openManholeFX);
    }

    void OnCutWiresSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(cutWiresFX);
    }

    void OnPutTireRepairSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putTireRepairFX);
    }

    void OnPutGlueSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putGlueFX);
    }

    /// <summary>
    /// Answers 'get coin sfx'. Dropping a coin is a separate event, handled by OnCoinDrop with
    /// coinDropFX.
    /// </summary>
    void OnGetCoinSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(getCoinFX);
    }

    void OnJackhammerStartSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(jackhammerStartFX);
    }

    void OnTractorFallSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(tractorFallFX);
    }

    void OnWindingKeySFX()
    {
        GetComponent<AudioSource>().PlayOneShot(windingKeyFX);
    }

    void OnCutBunnySFX()
    {
        GetComponent<AudioSource>().PlayOneShot(cutBunnyFX);
    }

    void OnPutPlasticCupSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putPlasticCupFX);
    }

    void OnPutHandkerchiefSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putHandkerchiefFX);
    }

    void OnClearMarkerSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(clearMarkerFX);
    }

    void OnPutPaperclipSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putPaperClipFX);
    }

    void OnUnlockMailboxSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(unlockMailboxFX);
    }

    void OnSlideDirtSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(slideDirtFX);
    }

    void OnUncoverInvisibleInkSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(uncoverInvisibleInkFX);
    }

    void OnActivateComputerSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(activateComputerFX);
    }

    void OnPutBookSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putBookFX);
    }

    void OnChairMoveSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(chairMoveFX);
    }

    void OnTouchFloorNumberSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(touchFloorNumberFX);
    }

    void OnOpenSafeSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(openSafeFX);
    }

    void OnUnlockLibrarySFX()
    {
        GetComponent<AudioSource>().PlayOneShot(unlockLibraryFX);
    }

    void OnTouchLetterSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(touchLetterFX);
    }

    void OnDoorCreakSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(doorCreakFX);
    }

    void OnSafeDialSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(safeDialFX);
    }

    void OnBunnySFX()
    {
        GetComponent<AudioSource>().PlayOneShot(bunnyFX);
    }

    void OnHitToolboxSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(hitToolboxFX);
    }

    void OnOpenBasementSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(openBasementFX);
    }

    void OnWipeAshSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(wipeAshFX);
    }

    /// <summary>
    /// Coin insertion at the jukebox has its own clip, separate from getCoinFX and coinDropFX.
    /// </summary>
    void OnInsertJukeboxCoinSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(insertJukeboxCoinFX);
    }

    void OnRemoveRoachesSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(removeRoachesFX);
    }

    void OnRemoveCardboardSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(removeCardboardFX);
    }

    void OnTapeWindowSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(tapeWindowFX);
    }

    void OnOpenGateSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(openGateFX);
    }

    void OnPlatesSlideSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(platesSlideFX);
    }

    void OnMakeSlingshotSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(makeSlingshotFX);
    }

    void OnBreakFenceSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(breakFenceFX);
    }

    void OnSharpenMachetteSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(sharpenMachetteFX);
    }

    void OnCutIvyWallSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(cutIvyWallFX);
    }

    void OnRemoveRaftCoverSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(removeRaftCoverFX);
    }

    void OnWinchSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(winchFX);
    }

    void OnGoSlideSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(goSlideFX);
    }

    void OnGoKnockSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(goKnockFX);
    }

    void OnAssembleShovelSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(assembleShovelFX);
    }

    void OnDigFishHookSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(digFishHookFX);
    }

    void OnActivateRecordPlayerSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(activateRecordPlayerFX);
    }

    void OnLiftStoneSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(liftStoneFX);
    }

    void OnPutWineBottleSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putWineBottleFX);
    }

    void OnActivatePassageSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(activatePassageFX);
    }

    void OnUntieGabSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(untieGabFX);
    }

    /// <summary>
    /// Answers 'send gab sfx' with sendGabMessageFX.
    /// </summary>
    void OnSendGabSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(sendGabMessageFX);
    }

    void OnActivateBlackSphereSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(activateBlackSphereFX);
    }

    /// <summary>
    /// The field activateUVLamsFX is spelled without the p. Renaming it would lose its inspector
    /// assignment unless the serialized name is migrated.
    /// </summary>
    void OnActivateUVLampsSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(activateUVLamsFX);
    }

    void OnActivateVentilatorSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(activateVentilatorFX);
    }

    void OnMapEngineSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(mapEngineFX);
    }

    void OnTabletVibrateSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(tabletVibrateFX);
    }

    void OnHoItemFoundSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(hoItemFoundFX);
    }

    /// <summary>
    /// Answers 'slingshot aim shoot', which has no ' sfx' ending.
    /// </summary>
    void OnSlingshotAimShootSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(slingshotAimShootFX);
    }

    void OnGabSoundStrongerSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(gabSoundStrongerFX);
    }

    void OnNateProtectEarsSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(nateProtectEarsFX);
    }

    void OnGabJustFineSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(gabJustFineFX);
    }

    void OnFridgeLockSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(fridgeLockFX);
    }

    void OnRobotSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(robotFX);
    }

    void OnElevatorButtonSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(elevatorButtonFX);
    }

    void OnHologramSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(hologramFX);
    }

    void OnRocketFlySFX()
    {
        GetComponent<AudioSource>().PlayOneShot(rocketFlyFX);
    }

    void OnRocketExplodeSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(rocketExplodeFX);
    }

    void OnRocketCountdownSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(rocketCountdownFX);
    }

    /// <summary>
    /// Bound to 'coin drop sfx'. Picking up a coin goes through OnGetCoinSFX and getCoinFX instead.
    /// </summary>
    void OnCoinDrop()
    {
        GetComponent<AudioSource>().PlayOneShot(coinDropFX);
    }

    void OnPutPlankSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(putPlankFX);
    }

    void OnCutDrillCableSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(cutDrillCableFX);
    }

    void OnPeelChocolateSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(peelChocolateFX);
    }

    void OnLightDynamiteSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(lightDynamiteFX);
    }

    void OnMountChainSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(mountChainFX);
    }

    void OnOpenBunkerLidSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(openBunkerLidFX);
    }

    void OnChargeLaserSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(chargeLaserFX);
    }

    /// <summary>
    /// The event path for openCompartmentFX; the compartment hotspot in OnHotspotSFX plays
    /// openGloveFX instead.
    /// </summary>
    void OnOpenCompartmentSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(openCompartmentFX);
    }

    void OnTakeMeatSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(takeMeatFX);
    }

    void OnTakePiranhasSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(takePiranhasFX);
    }

    void OnEatWoodenDoorSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(eatWoodenDoorFX);
    }

    void OnDissolveGlassSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(dissolveGlassFX);
    }

    void OnCollectDissolvedGlassSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(collectDissolvedGlassFX);
    }

    void OnBunkerDoorSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(bunkerDoorFX);
    }

    void OnBunkerHandleSFX()
    {
        GetComponent<AudioSource>().PlayOneShot(bunkerHandleFX);
    }


    /// <summary>
    /// Bound to 'parrot flap'. OnHit below belongs to 'parrot hit', not to the driving hit event,
    /// which OnDrivingHitSFX handles.
    /// </summary>
    void OnFlap()
    {
        GetComponent<AudioSource>().PlayOneShot(parrotFlapFX);
    }

    void OnHit()
    {
        GetComponent<AudioSource>().PlayOneShot(parrotHitFX);
    }


    /// <summary>
    /// Bound to 'points up', which has no ' sfx' ending.
    /// </summary>
    void OnPointsUp()
    {
        GetComponent<AudioSource>().PlayOneShot(pointsUpFX);
    }

    /// <summary>
    /// Rereads the saved string rather than taking a value from the event, so the sender writes
    /// GameSFXVolume first. For example, saving '0.25' and then raising 'update set sfx volume'
    /// sets every sound this source plays from then on to a quarter of full volume. Unlike Start,
    /// it does not seed a missing key.
    /// </summary>
    void OnSFXVolumeUpdate()
    {
        // Same parse as Start, so a non-numeric stored value throws FormatException and the old
        // volume stays in place.
        GetComponent<AudioSource>().volume = float.Parse(TAMCXML.GetPrefs("GameSFXVolume"));
    }
}

/*
 * Keeps a process-wide table of known game mods and finds which entries match a server's
 * signatures or a mod name that a server reports. The static constructor fills a ModMatchMaskSet
 * with built-in entries. Each entry carries a display name, alternative names, download data, and
 * optional signature and map lists. UpdatePivots then turns that set into two case-insensitive
 * dictionaries. Resolve checks a server's simplified signatures against the signature dictionary,
 * ResolveMod normalizes a mod's name and looks it up in the name dictionary, and Update replaces
 * the set's contents and rebuilds both dictionaries. All of this static state is shared behind one
 * ReaderWriterLockSlim: lookups take the read lock, and rebuilds run under the write lock.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utils;
using Launcher.ViewModels.Settings;

namespace Launcher.ViewModels.Servers {
	/// <summary>
	/// Holds no instance state: Resolve and ResolveMod read only the static dictionaries, so every
	/// instance sees the same data and the same updates.
	/// </summary>
	internal class SuggestedModsRegistry {
		/// <summary>
		/// The set that Update clears and refills; readonly only fixes which set the field names,
		/// while its contents change through Clear and Add. The static constructor assigns it from
		/// DefaultModLookup.
		/// </summary>
		private static readonly ModMatchMaskSet ModLookup;

		/// <summary>
		/// Receives the built-in set filled by the static constructor and is the source ModLookup
		/// is assigned from.
		/// </summary>
		private static readonly ModMatchMaskSet DefaultModLookup;

		/// <summary>
		/// Maps every possible mod name to its entry, compared case-insensitively under the
		/// invariant culture. UpdatePivots replaces it with a new dictionary, and ResolveMod reads
		/// it.
		/// </summary>
		private static IDictionary<string, ModMatchMask> _lookupMap;

		/// <summary>
		/// Maps each signature to the first entry that declared it, compared case-insensitively.
		/// Resolve reads it, and it is rebuilt together with the name map.
		/// </summary>
		private static IDictionary<string, ModMatchMask> _signatureSuggestionMap;

		/// <summary>
		/// Guards both dictionaries and the contents of ModLookup. It is created with recursion
		/// support, so a thread that already holds it can enter it again instead of getting a
		/// LockRecursionException.
		/// </summary>
		private static readonly System.Threading.ReaderWriterLockSlim RegistryLock;

		/// <summary>
		/// Runs once before the class is first used, so the set, the lock and both maps exist
		/// before any Resolve, ResolveMod or Update call.
		/// </summary>
		static SuggestedModsRegistry() {
			// Add takes, in order: the display name, the alternative names that become lookup
			// keys, the download data (workshop id and/or two addresses), an optional signature
			// list and an optional list of map names. Entries below that pass null in the
			// signature slot give no signatures.
			var registry = new ModMatchMaskSet();
			// Entry with a signature: a server whose simplified signatures include it gets this
			// entry from Resolve.
			registry.Add("Zombies & Deamons", new []{"ZombiesDeamons","ZombiesDemons","RyansZombiesDemons"},new SuggestedModsRegistryItemData(steamId: 501966277ul,mainUrl:@"http://www.armaholic.com/page.php?id=28958",manualDownloadUrl:@"http://www.armaholic.com/page.php?id=28958"),new []{"SigAuthorA"});
			// The first alias is listed twice; UpdatePivots skips the repeated key, so the alias
			// maps to this entry once and no duplicate-key exception occurs.
			registry.Add("PLAYERUNKNOWN's Battle Royale for Arma 3", new []{"PLAYERUNKNOWNsBattleRoyaleforArma","PLAYERUNKNOWNsBattleRoyaleforArma","PLAYERUNKNOWNsBattleRoyale","PUsBattleRoyale","BattleRoyale"},new SuggestedModsRegistryItemData(steamId: 421900169ul,mainUrl: null,manualDownloadUrl:@"http://battleroyalegames.com/"));
			// Entry without a workshop id, only the two addresses, plus a lowercase signature that
			// still matches any casing because the signature map ignores case.
			registry.Add("ASDG JointRails",new []{"ASDGJR", "ASDGJointRails"},new SuggestedModsRegistryItemData(mainUrl: @"http://www.armaholic.com/page.php?id=23242", manualDownloadUrl: @"https://steamcommunity.com/linkfilter/?url=http://forums.telvirix.com/showthread.php?167522-ASDG-Joint-Rails"),new []{"asdg_jointrails"});
			registry.Add("NATO SF & Russian Spetsnaz Vehicles", new[] { "masvehicles", "NATOSFRussianSpetsnazVehicles", "NATOSFSpetsnazVehicles" }, new SuggestedModsRegistryItemData(steamId: 501552467ul, mainUrl: @"http://www.armaholic.com/page.php?id=27652", manualDownloadUrl: @"http://www.armaholic.com/page.php?id=27652"));
			registry.Add("NATO SF & Russian Spetsnaz Weapons", new[] { "NATO_Rus_Weapons", "NATOSFSpetsnazWeapons" },new SuggestedModsRegistryItemData(steamId: 500929500ul,mainUrl: null,manualDownloadUrl: null));
			registry.Add("USSOCOM Vehicles", new[] { "ussocom_Vehicles_mas" }, new SuggestedModsRegistryItemData(steamId:578682379ul));
			registry.Add("UK Special Operation Forces Vehicles", new[] { "UKSF_Vehicles_mas", "UKSpecialOperationForcesVehicles" }, new SuggestedModsRegistryItemData(steamId: 578720716ul));
			registry.Add("UK Special Operation Forces Units", new[] { "UKSF_mas", "UKSpecialOperationForces"}, new SuggestedModsRegistryItemData(steamId: 555898011ul));
			registry.Add("USMC Vehicles", new[] { "USMC_Vehicles_mas", "USMCVehicles"},new SuggestedModsRegistryItemData(steamId: 578721643ul));
			registry.Add("USMC Units", new[] { "USMC_mas"},new SuggestedModsRegistryItemData(steamId: 550734265ul));
			registry.Add("Russion GRU Units", new[] { "RussianGRU_mas"},new SuggestedModsRegistryItemData(steamId: 549905030ul));
			registry.Add("Russion GRU Vehicles", new[] { "RussianGRU_Vehicles_mas"},new SuggestedModsRegistryItemData(steamId: 578690108ul));
			registry.Add("World War 2 Units", new[] { "WW2_units_mas" },new SuggestedModsRegistryItemData(steamId: 690552013ul));
			registry.Add("RHS: United States Forces", new[] { "RHSUnitedStatesForces", "RHSUSA"},new SuggestedModsRegistryItemData(mainUrl:@"http://www.rhsmods.org/downloads",manualDownloadUrl:@"http://www.rhsmods.org/mod/2"), new[] { "rhsusaf" });
			registry.Add("RHS: Armed Forces Of The Russian Federation", new[] { "RHSArmedForcesOfTheRussianFederation", "RHSAFRF" }, new SuggestedModsRegistryItemData(mainUrl: @"http://www.rhsmods.org/downloads", manualDownloadUrl: @"http://www.rhsmods.org/mod/1"), new[] { "rhsafrf" });
			registry.Add("RHS: Green Forces", new[] { "RHSGref", "RHSGreenForces" },new SuggestedModsRegistryItemData(mainUrl: @"http://www.rhsmods.org/downloads", manualDownloadUrl: @"http://www.rhsmods.org/mod/3"), new[] { "rhsgref" });
			registry.Add("Exile", new []{"Exile", "ExileMod"},new SuggestedModsRegistryItemData(mainUrl:@"http://www.exilemod.com/downloads/", manualDownloadUrl:@"http://www.exilemod.com/" ), new []{"exile"});
			registry.Add("Epoch", new []{ "Epoch", "EpochMod" },new SuggestedModsRegistryItemData(steamId: 421839251ul,mainUrl: "http://www.epochmod.com/",manualDownloadUrl: "http://epochmod.com/"));
			// Besides its signature, this entry passes a fifth argument listing the terrain names
			// it provides.
			registry.Add("CUP Terrains - Maps", new[] { "CUPTerrainsMaps", "cupmaps" },
				new SuggestedModsRegistryItemData(steamId: 583544987ul, mainUrl: "http://cup-arma3.org/download/",
					manualDownloadUrl: "http://cup-arma3.org/download/"), new[] { "cup_terrains_maps" },
				new[] {
						  "Rahmadi", "Sahrani", "Southern Sahrani", "United Sahrani", "Porto", "Utes", "Chernarus", "Desert",
						  "Takistan", "Zargabad", "Shapur", "Proving Grounds", "Bukovina", "Bystrica", "Takistan Mountains",
						  "Summer Chernarus"
					  });
			// The core terrain entry has its own signature, so Resolve can return it independently
			// of the maps entry above.
			registry.Add("CUP Terrains - Core", new[] { "CUPTerrainsCore", "cupcore" },
				new SuggestedModsRegistryItemData(steamId: 583496184ul, mainUrl: "http://cup-arma3.org/download",
					manualDownloadUrl: "http://cup-arma3.org/"), new[] { "cup_terrains_core" });
			registry.Add("CUP Vehicles", new[] {"cupvehicles"},new SuggestedModsRegistryItemData(steamId: 541888371ul,mainUrl: "http://cup-arma3.org/download",manualDownloadUrl: "http://cup-arma3.org/"),new []{"cup_vehicles"});
			registry.Add("CUP Weapons", new[] {"cupweapons"},new SuggestedModsRegistryItemData(steamId: 497660133ul,mainUrl: "http://cup-arma3.org/download",manualDownloadUrl: "http://cup-arma3.org/"), new[] { "cup_weapons" });
			registry.Add("CUP Units", new[] {"cupunits"},new SuggestedModsRegistryItemData(steamId: 497661914ul,mainUrl: "http://cup-arma3.org/download",manualDownloadUrl: "http://cup-arma3.org/"), new[] { "cup_units" });
			registry.Add("CUP ACE3 Compatibility Addon - Weapons",new[] { "CUPACE3CompatibilityAddonWeapons"},new SuggestedModsRegistryItemData(steamId: 549676314ul,mainUrl: "http://cup-arma3.org/download",manualDownloadUrl: "http://cup-arma3.org/"));
			registry.Add("CUP ACE3 Compatibility Addon - Vehicles",new[] { "CUPACE3CompatibilityAddonVehicles"},new SuggestedModsRegistryItemData(steamId: 621650475ul,mainUrl: "http://cup-arma3.org/download",manualDownloadUrl: "http://cup-arma3.org/"));
			// Short aliases such as "CBA" here and "ACE" below become name-map keys like any other
			// alias, so a normalized mod name equal to one of them resolves to the entry that
			// lists it.
			registry.Add("CBA_A3", new[] { "CBA_A3", "CBAA3", "CommunityBasedAddons", "CommunityBasedAddon", "CBA", "CommunityBasedAddonsforArma", "CommunityBaseAddons" }, new SuggestedModsRegistryItemData(steamId: 450814997ul, mainUrl: @"https://forums.telvirix.com/topic/168277-cba-community-base-addons-arma-3/", manualDownloadUrl: @"https://forums.telvirix.com/topic/168277-cba-community-base-addons-arma-3/"));
			registry.Add("Advanced Combat Environment 3 (ACE3)", new[] {"AdvancedCombatEnvironment3", "ACE", "AdvancedCombatEnvironment"},new SuggestedModsRegistryItemData(steamId: 463939057ul,mainUrl: "http://ace3mod.com/wiki/user/installation-guide.html",manualDownloadUrl: @"http://ace3mod.com/"));

			registry.Add("Advanced Banana Environment (ABE)",new []{"AdvancedBananaEnvironment","ABE"},new SuggestedModsRegistryItemData(steamId: 659475664ul));
			registry.Add("Advanced Combat Environment Extras", new []{"ACEX","AdvancedCombatEnvironmentExtras"},new SuggestedModsRegistryItemData(steamId: 708250744ul));
			registry.Add("Operation: TREBUCHET (OPTRE)",new []{"OperationTREBUCHET","optre"},new SuggestedModsRegistryItemData(steamId: 470585513ul,mainUrl: @"https://forums.telvirix.com/topic/180222-operation-trebuchet-total-conversion-mod-for-arma-3/",manualDownloadUrl: @"https://forums.telvirix.com/topic/180222-operation-trebuchet-total-conversion-mod-for-arma-3/"));
			registry.Add("TRYK's Multi-Play Unifrom's pack",new []{"TRYKsMultiPlayUnifromspack","TRYKuniforms","TRYK"},new SuggestedModsRegistryItemData(mainUrl:@"http://www.armaholic.com/page.php?id=26661",manualDownloadUrl:@"https://forums.telvirix.com/topic/172261-tryks-multi-play-uniforms/"));
			registry.Add("ADR-97 Weapon Pack (Official Mod)",new []{"ADR97WeaponPack","ADR97","OfficialMod"},new SuggestedModsRegistryItemData(steamId: 669962280ul));
			registry.Add("Task Force Radio",new []{"TaskForceRadio","TFAR","TaskForceArma3radio","TaskForceArrowheadRadio"},new SuggestedModsRegistryItemData(steamId: 620019431ul,mainUrl: "http://radio.task-force.ru/en/", manualDownloadUrl: "http://radio.task-force.ru/en/"));
            
			// Map entries pass the map name as the fifth argument; this one also uses it as a
			// signature, while the entries after it pass null for signatures.
			registry.Add("Esseker map", new[] { "Esseker" }, new SuggestedModsRegistryItemData(steamId: 498101407ul), new[] { "Esseker"}, new[] { "Esseker"} );
			registry.Add("Australia map", new[] { "Australia" }, new SuggestedModsRegistryItemData(steamId: 485417177ul), null, new[] { "Australia"} );
			registry.Add("Nam map", new[] { "Nam" }, new SuggestedModsRegistryItemData(steamId: 501689302ul), null, new[] { "Nam"} );
			// Entry without a workshop id: only the two addresses, null for signatures, and its
			// map name fifth.
			registry.Add("Namalsk map", new[] { "Namalsk" }, new SuggestedModsRegistryItemData(mainUrl: @"http://www.exilemod.com/downloads/", manualDownloadUrl:@"https://forums.telvirix.com/topic/188868-namalsk-for-arma-3/"),null,  new[] { "Namalsk" });
			registry.Add("Wake Island map",new[] { "WakeIsland","Wake"},new SuggestedModsRegistryItemData(steamId: 339479337ul));
			// From here the workshop ids are written as int literals; being positive constants,
			// they convert implicitly to the steamId parameter's type.
			registry.Add("Isla Abramia map",new[] { "IslaAbramia","Abramia","IslandAbramia"},new SuggestedModsRegistryItemData(steamId: 648775794 ));
			registry.Add("Island Panthera map",new[] { "IslandPanthera","Panthera","IslaPanthera"},new SuggestedModsRegistryItemData(steamId: 708278910 ));
			registry.Add("Isla Duala map",new[] { "IslaDuala","Duala","IslandDiala"},new SuggestedModsRegistryItemData(steamId: 714149065 ));
			registry.Add("Lingor Island map",new[] { "LingorIsland","Lingor","IslandLingor"},new SuggestedModsRegistryItemData(steamId: 718649903 ));
			registry.Add("Bozcaada map",new[] { "Bozcaada"},new SuggestedModsRegistryItemData(steamId: 524622628 ));
			registry.Add("Imrali Island map",new[] { "ImraliIsland","Imrali"},new SuggestedModsRegistryItemData(steamId: 317432405 ));
			registry.Add("Napf Island map",new[] { "NapfIslandA","NapfIslandA3","Napf"},new SuggestedModsRegistryItemData(steamId: 635780806 ));
			registry.Add("Warlords",new[] { "Warlords"},new SuggestedModsRegistryItemData(steamId: 462357997 ));
			registry.Add("ShackTac User Interface",new[] { "ShackTacUserInterface","STUI"},new SuggestedModsRegistryItemData(steamId: 498740884 ));
			registry.Add("The Unsung Vietnam War Mod",new[] { "Unsung","UnsungMod","uns"},new SuggestedModsRegistryItemData(mainUrl: "http://armanam.eu/downloads.html",manualDownloadUrl:"http://armanam.eu/" ));
			registry.Add("Kunduz, Afghanistan map",new[] { "KunduzAfghanistan","Kunduz"},new SuggestedModsRegistryItemData(steamId: 421620913 ),null, new[] { "Kunduz"});
			registry.Add("Alaska 2035 map",new[] { "Alaska2035","Alaska"},new SuggestedModsRegistryItemData(steamId: 542565583 ));
			registry.Add("Bornholm map",new[] { "Bornholm"},new SuggestedModsRegistryItemData(steamId: 428181330 ),null, new[] { "Bornholm"});
			registry.Add("Atlantis ARMA 3 map",new[] { "AtlantisARMA3map","Atlantis"},new SuggestedModsRegistryItemData(steamId: 472653932 ));
			registry.Add("Porquerolles Island map",new[] { "PorquerollesIsland","Porquerolles"},new SuggestedModsRegistryItemData(steamId: 639497064 ));
			registry.Add("Evergreen map",new[] { "Evergreen"},new SuggestedModsRegistryItemData(steamId: 506751792 ));
			registry.Add("Angel Island map",new[] { "AngelIsland"},new SuggestedModsRegistryItemData(steamId: 550757941 ));
			registry.Add("Sugar Lake map",new[] { "SugarLake"},new SuggestedModsRegistryItemData(steamId: 472119524 ));
			registry.Add("Kerama Islands map",new[] { "KeramaIslands","Kerama"},new SuggestedModsRegistryItemData(steamId: 682140680 ));
			registry.Add("Extended Base Mod",new[] { "ExtendedBaseMod","ExtendedBaseModExile","ExtendedBase"},new SuggestedModsRegistryItemData(steamId: 421620913 ));
			registry.Add("ASR AI3",new[] { "ASRAI3","ASR_AI3"},new SuggestedModsRegistryItemData(steamId: 642457233 ));
			// These three entries each use their own name as a signature, so Resolve can return
			// each of them separately for one server.
			registry.Add("WSPatch",new[] { "WSPatch"},new SuggestedModsRegistryItemData(steamId: 489312885 ),new []{"WSPatch"});
			registry.Add("WSWeapons",new[] { "WSWeapons"},new SuggestedModsRegistryItemData(steamId: 489302738 ),new []{"WSWeapons"});
			registry.Add("WSMaps",new[] { "WSMaps"},new SuggestedModsRegistryItemData(steamId: 489257101 ),new []{"WSMaps"});
			registry.Add("Bundeswehr mod",new[] { "BUNDESWEHR","BWMod"},new SuggestedModsRegistryItemData(mainUrl: "http://bwmod.de/index.php/inhalt/download",manualDownloadUrl: "http://bwmod.de/" ));
			// This alias contains spaces, unlike most keys. The dictionary compares exact text
			// apart from case, so it matches only when the lookup key keeps those spaces.
			registry.Add("Arma Enhanced Movement",new[] { "Arma Enhanced Movement","AEM"},new SuggestedModsRegistryItemData(steamId: 333310405 ));
			registry.Add("Jurassic Arma - Raptor Pack",new[] { "JurassicArmaRaptorPack","JurassicArma","RaptorPack"},new SuggestedModsRegistryItemData(steamId: 332909923 ));
			registry.Add("RZ Infection for Exile",new[] { "RZInfection_for_Exile","RZInfectionforExile","RZInfection","RZInfectionExile","ZombiesandDemonsInfectionForExileCompatibility"},new SuggestedModsRegistryItemData(steamId: 614815221,mainUrl: "http://www.exilemod.com/topic/10999-rz-infection-v03-updated-for-096new-override-file/" ));
			registry.Add("Tactical Battlefield",new[] { "TacBF","TacticalBattlefield"},new SuggestedModsRegistryItemData(steamId: 614815221,mainUrl: "http://www.tacticalbattlefield.net/forum/app.php/page/download",manualDownloadUrl: "http://www.tacticalbattlefield.net" )); 
			registry.Add("MCC Sandbox",new[] { "MCCSandbox","MCCSandbox4MissionMakingTheEasyWay"},new SuggestedModsRegistryItemData(steamId: 338988835,mainUrl: "http://mccsandbox.wikia.com/wiki/Getting_started",manualDownloadUrl: "http://mccsandbox.wikia.com/wiki/MCCSandbox_Wiki" ));
			registry.Add("Army of the Czech Republic",new[] { "ACRA","ArmyoftheCzechRepublic"},new SuggestedModsRegistryItemData(steamId: 432400996 ));
			registry.Add("Army of the Czech Republic - CUP",new[] { "ACRA3CUP","ArmyoftheCzechRepublicCup"},new SuggestedModsRegistryItemData(steamId: 666726808 ));
			registry.Add("JSRS3: DragonFyre EDEN",new[] { "JSRSEDEN","DragonFyreEden","JSRSDragonFyreEden"},new SuggestedModsRegistryItemData(mainUrl: @"http://www.armaholic.com/page.php?id=27842",manualDownloadUrl: "http://www.armaholic.com/page.php?id=27842" ));
			registry.Add("JSRS3: DragonFyre LITE",new[] { "JSRSLITE","DragonFyreLite","JSRSDragonFyreLite"},new SuggestedModsRegistryItemData(mainUrl: @"http://www.armaholic.com/page.php?id=28211",manualDownloadUrl: "http://www.armaholic.com/page.php?id=28211" ));
			registry.Add("JSRS4: Apex",new[] { "JSRS4APEX","JSRSAPEX"},new SuggestedModsRegistryItemData(mainUrl: "http://jsrs-studios.com/",manualDownloadUrl: @"https://forums.telvirix.com/topic/187343-jsrs4-apex/"));
			registry.Add("ALiVE",new[] { "ALiVE","Alivemod","Arma3Alive"},new SuggestedModsRegistryItemData(steamId: 620260972 ));
			registry.Add("Iron Front in Arma LITE",new[] { "IFA3LITE","IronFrontinArmaLite","IronFrontinArm3Lite"},new SuggestedModsRegistryItemData(steamId: 660460283 ));
			registry.Add("USS Iowa BB-61",new[] { "USSIowaBB61","Iowa","ussiowa","USSIowaBB"},new SuggestedModsRegistryItemData(steamId: 330941960 ));
			registry.Add("USS Nimitz",new[] { "USSNimitz","Nimitz"},new SuggestedModsRegistryItemData(steamId: 643530417 ));
			registry.Add("FA-18 Super Hornet",new[] { "FA18SuperHornet","FA18"},new SuggestedModsRegistryItemData(steamId: 385797476 ));
			registry.Add(@"FA-18X Black Wasp",new[] { @"FA18XBlackWasp","FA18X","BlackWasp"},new SuggestedModsRegistryItemData(steamId: 325853043 )); 
			registry.Add("F-14D Tomcat",new[] { "F14DTomcat","F14D"},new SuggestedModsRegistryItemData(steamId: 537154025 ));
			registry.Add("F-16C Fighting Falcon",new[] { "F16CFightingFalcon","F16C"},new SuggestedModsRegistryItemData(steamId: 366423278 ));
			registry.Add("FIR AWS (AirWeaponSystem) US",new[] { "FIRAWSAirWeaponSystemUS","FIR","FIRAIRWEAPONSYSTEM"},new SuggestedModsRegistryItemData(steamId: 366425329 ));
			registry.Add("FHQ Firearms and Weapons Pack",new[] { "FHQFirearmsandWeaponsPack","FHQFirearmsandWeapons","FHQFirearms"},new SuggestedModsRegistryItemData(steamId: 402601958,mainUrl: "http://www.armaholic.com/page.php?id=28319",manualDownloadUrl: "http://www.armaholic.com/page.php?id=28319" ));
			registry.Add("FHQ Accessories",new[] { "FHQAccessories","FHQAccessoriesPack"},new SuggestedModsRegistryItemData(steamId: 388697912,mainUrl: "http://www.armaholic.com/page.php?id=20393",manualDownloadUrl: "http://www.armaholic.com/page.php?id=20393" ));
			registry.Add("MRT Accessory Functions",new[] { "MRTAccessoryFunctions","MRTAccFncs","mrt_accfncs"},new SuggestedModsRegistryItemData(steamId: 598721423 ));
			registry.Add("Personal Arsenal",new[] { "PersonalArsenal"},new SuggestedModsRegistryItemData(steamId: 457905859,mainUrl: "http://www.armaholic.com/page.php?id=27021",manualDownloadUrl: "http://www.armaholic.com/page.php?id=27021" ));
			registry.Add("VAA - Virtual Arsenal Anywhere",new[] { "VA","VAA","VAAVirtualArsenalAnywhere"},new SuggestedModsRegistryItemData(steamId: 287108427,mainUrl: "http://www.armaholic.com/page.php?id=26269",manualDownloadUrl: "http://www.armaholic.com/page.php?id=26269" ));
			// These entries all share one signature. UpdatePivots keeps only the first entry added
			// for a key, so that signature resolves to the NIArms Core entry alone, never to the
			// packs listed after it.
			registry.Add("NIArms Core",new[] { "NIArmsCore","NIArms"},new SuggestedModsRegistryItemData(steamId: 667454606),  new[] {"SigAuthorB"});
			registry.Add("NIArms G36 Rifles",new[] { "NIArmsG36Rifles","NIArmsG36"},new SuggestedModsRegistryItemData(steamId: 594378620), new[] {"SigAuthorB"});
			registry.Add("NIArms AK Rifles",new[] { "NIArmsAKRifles","NIArmsAK"},new SuggestedModsRegistryItemData(steamId: 667352839),  new[] {"SigAuthorB"});
			registry.Add("NIArms AR15 Rifles",new[] { "NIArmsAR15Rifles","NIArmsAR15"},new SuggestedModsRegistryItemData(steamId: 667396202 ), new[] {"SigAuthorB"});
			registry.Add("NIArms AUG Rifles",new[] { "NIArmsAUGRifles","NIArmsAUG"},new SuggestedModsRegistryItemData(steamId: 637519731),  new[] {"SigAuthorB"});
			registry.Add("NIArms AWM Rifles",new[] { "NIArmsAWMRifles","NIArmsAWM"},new SuggestedModsRegistryItemData(steamId: 509730197 ), new[] {"SigAuthorB"});
			registry.Add("NIArms FAL Rifles",new[] { "NIArmsFALRifles","NIArmsFAL"},new SuggestedModsRegistryItemData(steamId: 410126510 ), new[] {"SigAuthorB"});
			registry.Add("NIArms G3 Rifles",new[] { "NIArmsG3Rifles","NIArmsG3"},new SuggestedModsRegistryItemData(steamId: 667375637 ), new[] {"SigAuthorB"});
			registry.Add("NIArms M14 Rifles",new[] { "NIArmsM14Rifles","NIArmsM14"},new SuggestedModsRegistryItemData(steamId: 667386534), new[] {"SigAuthorB"});
			// As with the entry near the top, the repeated alias here maps to this entry only
			// once.
			registry.Add("NIArms M1903 Springfield Rifles",new[] { "NIArmsM1903SpringfieldRifles","NIArmsM1903SpringfieldRifles","NIArmsM1903Rifles","NIArmsM1903"},new SuggestedModsRegistryItemData(steamId: 592597011),  new[] {"SigAuthorB"});
			registry.Add("NIArms M60 GPMGs",new[] { "NIArmsM60GPMGs","NIArmsM60"},new SuggestedModsRegistryItemData(steamId: 667337236), new[] {"SigAuthorB"});
			registry.Add("NIArms MP5 SMGs",new[] { "NIArmsMP5SMGs","NIArmsMP5"},new SuggestedModsRegistryItemData(steamId: 330924923 ), new[] {"SigAuthorB"});
			registry.Add("NIArms Minimi LMGs",new[] { "NIArmsMinimiLMGs","NIArmsMinimi"},new SuggestedModsRegistryItemData(steamId: 509714345), new[] {"SigAuthorB"});
			registry.Add("NIArms SG510 Rifles",new[] { "NIArmsSG510Rifles","NIArmsSG510"},new SuggestedModsRegistryItemData(steamId: 592647598 ), new[] {"SigAuthorB"});
			registry.Add("NIArms Minigun",new[] { "NIArmsMinigun"},new SuggestedModsRegistryItemData(steamId: 702907405), new[] {"SigAuthorB"});
			registry.Add("SU-35 Flanker E",new[] { "SU35FlankerE","SU35Flanker"},new SuggestedModsRegistryItemData(steamId: 385873566 ));
			registry.Add("British Armed Forces",new[] { "BAF","BAFAIO","BritishArmedForces","BritishArmedForcesFactionAllInOne","BritishArmyFaction"},new SuggestedModsRegistryItemData(steamId: 425665761 ));
			registry.Add("Leights OPFOR Pack",new[] { "LeightsOPFORPackOFFICIAL","LeightsOPFORPack","LeightsOPFOR"},new SuggestedModsRegistryItemData(steamId: 509966175 ));
			registry.Add("VSM - Gear Pack v1",new[] { "VSMGearPack","VSMGearPackv1","VSM"},new SuggestedModsRegistryItemData(steamId: 605161675 ));
			registry.Add("VSM - MX/BLUFOR Replacement Pack",new[] { "VSMMXBLUFORReplacementPack","VSMMXBLUFOR","VSMBLUFOR"},new SuggestedModsRegistryItemData(steamId: 613796192 ));
			registry.Add("VSM - FaceMasks",new[] { "VSMFaceMasks","FaceMasks"},new SuggestedModsRegistryItemData(steamId: 703528604 ));
			registry.Add("Advanced Towing",new[] { "AdvancedTowing"},new SuggestedModsRegistryItemData(steamId: 639837898 ));
			registry.Add("ACD - Arma 3 Containers And Decorations",new[] { "ACD","ACDArma3ContainersAndDecorations"},new SuggestedModsRegistryItemData(steamId: 689845793 ));
			registry.Add("Diyala map",new[] { "DiyalaMap","Diyala","DiyalaIraq","DiyalaIraqV10","DiyalaProvinzIraq"},new SuggestedModsRegistryItemData(steamId: 680808574 ));
			registry.Add("Alibad map",new[] { "Alibad","AlibadMap"},new SuggestedModsRegistryItemData(steamId: 700815653 ));
			registry.Add("PLP Urban Packs: Barriers and Fences",new[] { "PLPUrbanPacksBarriersandFences","PLPUrbanPacks","PLPBarriersandFences"},new SuggestedModsRegistryItemData(steamId: 701300272 ));
			registry.Add("PLP Containers",new[] { "PLPContainers"},new SuggestedModsRegistryItemData(steamId: 504690333 ));
			registry.Add("PLP Markers",new[] { "PLPMarkers"},new SuggestedModsRegistryItemData(steamId: 495275491 ));
			registry.Add("PLP Beach Objects",new[] { "PLPBeachObjects"},new SuggestedModsRegistryItemData(steamId: 488686521 ));
			registry.Add("RDS Civilian Pack",new[] { "RDSCivilianPack","RDS","RDSCivpack","RDSCiv"},new SuggestedModsRegistryItemData(steamId: 612930542 ));
			registry.Add("F-15 Eagle",new[] { "F15Eagle","F15"},new SuggestedModsRegistryItemData(steamId: 582478120 ));
			registry.Add("Action Button Mod",new[] { "ActionButtonMod"},new SuggestedModsRegistryItemData(steamId: 330927362 ));
			registry.Add("Vietnam map",new[] { "Vietnam","Vietnammap"},new SuggestedModsRegistryItemData(steamId: 667610088 ));
			registry.Add("Air Cav Vietnam",new[] { "AirCavVietnam","ACV"},new SuggestedModsRegistryItemData(steamId: 550873311 ));
			registry.Add("Spec4Gear",new[] { "Spec4Gear","Spec4Vests"},new SuggestedModsRegistryItemData(steamId: 698078148 ));
			registry.Add("EricJ Weapons Pack",new[] { "EricJWeaponsPack"},new SuggestedModsRegistryItemData(steamId: 667711976 ));
			registry.Add("EricJ Wipeout",new[] { "EricJWipeout"},new SuggestedModsRegistryItemData(steamId: 667732385 ));
			registry.Add("Chernobyl Zone map",new[] { "ChernobylZone"},new SuggestedModsRegistryItemData(steamId: 692082939 ));
			registry.Add("KSK 2035 - Tropic",new[] { "KSK2035Tropic","KommandoSpezialkrafte2035"},new SuggestedModsRegistryItemData(steamId: 705947357 ));
			registry.Add("FAP Units (Foes & Allies Pack)",new[] { "FAPUnitsFoesAlliesPack","FAPUnits","FAP"},new SuggestedModsRegistryItemData(steamId: 656514091 ));
			registry.Add("Arma 3 With Purista Font",new[] { "Arma3WithPuristaFont","Purista"},new SuggestedModsRegistryItemData(steamId: 625815177 ));
			// From here on, every entry is in the set, and nothing else has run yet because static
			// construction completes before other members are used.
			DefaultModLookup = registry;
			// The lock is created only after the set is filled; filling needs no lock because the
			// static constructor runs once before any other code can reach the fields.
			RegistryLock = new System.Threading.ReaderWriterLockSlim(System.Threading.LockRecursionPolicy.SupportsRecursion);
			try {
				// Holds the write lock while the maps are first built, in the same order Update
				// uses: set the entries, then rebuild the pivots.
				RegistryLock.EnterWriteLock();
				ModLookup = DefaultModLookup;
				// UpdatePivots takes no lock of its own, so it relies on this caller holding the
				// write lock.
				UpdatePivots(ModLookup);
			} finally {
				RegistryLock.ExitWriteLock();
			}
			
			
		}

		/// <summary>
		/// Rebuilds both lookup dictionaries from the given set, building each as a new
		/// case-insensitive dictionary and then assigning it to its static field. It takes no lock,
		/// so callers are expected to hold the write lock, as the static constructor and Update do.
		/// </summary>
		public static void UpdatePivots(ModMatchMaskSet modLookup) {
			// InvariantCultureIgnoreCase makes "cupcore" and "CUPCore" the same key.
			_lookupMap = new Dictionary<string, ModMatchMask>(StringComparer.InvariantCultureIgnoreCase);
			foreach (var maskSet in modLookup)
			{
				// PossibleModNames is iterated without a null check, so every entry in the set
				// must expose a non-null sequence here.
				foreach (var possibleModName in maskSet.PossibleModNames)
				{
					// The first entry in set order wins a shared name. Later duplicates, including
					// a name repeated within one entry, are skipped instead of making
					// Dictionary.Add throw.
					if (!_lookupMap.ContainsKey(possibleModName))
					{
						_lookupMap.Add(possibleModName, maskSet);
					}
				}
			}


			_signatureSuggestionMap = new Dictionary<string, ModMatchMask>(StringComparer.InvariantCultureIgnoreCase);
			foreach (var maskSet in modLookup)
			{
				// Signatures is also read without a null check, so entries given a null signature
				// list must still expose a non-null sequence for this loop to run.
				foreach (var signature in maskSet.Signatures)
				{
					// Same first-wins rule as the name map: with NIArms Core added before NIArms
					// G36 Rifles and both listing one signature, the key points to NIArms Core.
					if (!_signatureSuggestionMap.ContainsKey(signature))
					{
						_signatureSuggestionMap.Add(signature, maskSet);
					}
				}
			}
		}

		/// <summary>
		/// Yields the entry for each of the server's simplified signatures found in the signature
		/// map, in the server's order. Unknown signatures are skipped, and two signatures tied to
		/// one entry yield it twice. Being an iterator, it takes no lock and does no work until
		/// enumeration starts. It then holds the read lock until enumeration ends or the enumerator
		/// is disposed. ReaderWriterLockSlim ties a read lock to the thread that took it, so the
		/// caller must finish or dispose the enumeration on that same thread.
		/// </summary>
		public IEnumerable<ModMatchMask> Resolve(ServerRowViewModel server) {
			try {
				RegistryLock.EnterReadLock();
				// The read lock stays held between yields, so a caller that pauses mid-enumeration
				// keeps Update waiting for its write lock.
				foreach (var possibleSignature in server.SimlifiedSignatures) {
					// Both the ContainsKey check and the indexer run under the read lock, so the
					// map cannot be replaced between them.
					if (_signatureSuggestionMap.ContainsKey(possibleSignature)) {
						yield return _signatureSuggestionMap[possibleSignature];
					}
				}
			} finally {
				RegistryLock.ExitReadLock();
			}

		}

		/// <summary>
		/// Replaces the registry contents with supplied suggestions and rebuilds both maps, all
		/// under the write lock so no reader sees a half-filled set. Entries added here carry only
		/// the name, the alternative names and the three download values; no signature or map list
		/// is passed.
		/// </summary>
		public static void Update(IEnumerable<SuggestedModInfo> suggestions) {
			try {
				RegistryLock.EnterWriteLock();
				// Removes the current entries, built-in ones included, before adding. An empty
				// suggestion sequence leaves the set empty, and the rebuild then leaves both maps
				// empty too.
				ModLookup.Clear();
				// If enumerating the suggestions throws, the finally still releases the lock, but
				// UpdatePivots is not reached. The maps then keep their old contents while the set
				// holds only what was added so far.
				foreach (var suggestion in suggestions) {
					// An exception from Add for one suggestion is swallowed, so that suggestion is
					// dropped and the loop moves on to the next.
					try {
						ModLookup.Add(suggestion.ModName, suggestion.AlternativeModNames, new SuggestedModsRegistryItemData { SteamId = suggestion.WorkshopId, MainUrl = suggestion.WebsiteUrl, ManualDownloadUrl = suggestion.DownloadUrl });
					} catch (Exception) {
					}
				}
				// The maps are rebuilt once, after all adds, rather than after each suggestion.
				UpdatePivots(ModLookup);
			} finally {
				RegistryLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Looks up a mod by its normalized name and returns the matching entry, or null when no
		/// possible name matches. The lookup runs under the read lock, which the finally releases
		/// on both return paths.
		/// </summary>
		[CanBeNull]
		public ModMatchMask ResolveMod(ServerRowViewModel server, ModViewModel mod) {
			try {
				RegistryLock.EnterReadLock();
				// A new normalizer is made per call, and the lookup key is its
				// NormalizedNameLevel2 value rather than the raw ModName.
				var normalizer = new ModNameNormalizer();
				var normalizedName = normalizer.Normalize(mod.ModName);
				// Example: if the level-2 normalized name is "cba", it matches the CBA_A3 entry
				// through its alias "CBA", since the name map ignores case.
				if (_lookupMap.ContainsKey(normalizedName.NormalizedNameLevel2)) {
					return _lookupMap[normalizedName.NormalizedNameLevel2];
				}
				return null;
			} finally {
				RegistryLock.ExitReadLock();
			}
		}
	}
}

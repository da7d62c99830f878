using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Utility
{
    public static class MasterDataUtility
    {

		private const int specialMusicTypeId = 20;
		private const int rewardStageTypeId = 18;
		private const int clearTotalRecodeTypeId = 37;
		private const string masterDataKey = "MASTER_DATA_KEY_PLACEHOLDER";
        public static string[] FileArray_ = new string[]{
            "CAM",
            "COM",
            "EVM",
            "LPM",
            "STM",
        };

        public static bool MasterDataCheck()
        {
            String rootPath = FileUtility.GetPersistentDataPath();
            String path = rootPath + "/mst";

            foreach (string file in FileArray_)
            {
                string filePath = path + "/" + file;
                if (!FileUtility.IsFileExists(filePath))
                {
                    return false;
                }
            }

            return true;
        }

        // 更新が必要なマスターデータのリストを返す
        public static List<String> GetUpdateMasterDataList()
        {
            List<string> downLoadList = new List<string>();

            if (DataManager.DownloadList.MasterDataHash != null)
            {
                List<MasterDataHash> nowList = DataManager.MasterDataHash;
                List<MasterDataHash> pastList = DataManager.DownloadList.MasterDataHash;

                var updateMasterHash = nowList.Where(now => !pastList.Any(past => past.FileName == now.FileName && past.Hash == now.Hash)).Select(now => new { fileName = now.FileName });
                foreach (var masterHash in updateMasterHash)
                {
                    downLoadList.Add(masterHash.fileName);
                }
            }
            else
            {
                foreach (MasterDataHash masterData in DataManager.MasterDataHash)
                {
                    downLoadList.Add(masterData.FileName);
                }
            }

            return downLoadList;
        }

        // ダウンロードしたファイルの復号化&展開を行う
        public static bool ParseAllMasterData()
        {

            MemoryStream memoryStream;
            Dictionary<string, Byte[]> dictionary;
            ParseMasterData parse = new ParseMasterData();

            float startTime = Time.realtimeSinceStartup;
            setLog("MasterData展開開始:" + (Time.realtimeSinceStartup - startTime));

            foreach (MasterDataHash masterData in DataManager.DownloadList.MasterDataHash)
            {
                String masterFile = FileUtility.GetPersistentDataPath() + "/mst/" + masterData.FileName;

                if (FileUtility.IsFileExists(masterFile))
                {
                    memoryStream = ZipUtility.ZipFileForMemoryStream(masterFile);

                    bool isDataBroken = false;
                    dictionary = ZipUtility.UnzipForBinary(memoryStream, masterDataKey, () =>
                    {
                        Dbg.Error("ParseAllMasterData: " + masterFile + "is broken");
                        isDataBroken = true;
                    });
                    if (isDataBroken)
                    {
                        return false;
                    }

                    foreach (KeyValuePair<string, Byte[]> keyValuePair in dictionary)
                    {
                        parse.Parse(keyValuePair.Value);
                    }
                }
            }
            Dbg.LogBenchmark("ParseAllMasterData costs:");

            setLog("MasterData展開完了:" + (Time.realtimeSinceStartup - startTime));
            GC.Collect();
            return true;
        }
		
		public static void ParseCampaignTitleMaster()
		{
			ParseMasterData parse = new ParseMasterData();
			
            String masterFile = FileUtility.GetPersistentDataPath() + "/mst/LPM";
            if (FileUtility.IsFileExists(masterFile))
            {
				System.IO.MemoryStream memoryStream = ZipUtility.ZipFileForMemoryStream(masterFile);
                bool isDataBroken = false;
				Dictionary<string, Byte[]> dictionary = ZipUtility.UnzipForBinary(memoryStream, masterDataKey, () =>
				{
					isDataBroken = true;

				});
				
                if (isDataBroken)
                {
					Dbg.Warning("ParseCampaignTitleMaster isDataBroken");
                    return;
                }
                else
                {
					if (dictionary.ContainsKey("master_campaign_top"))
					{
						parse.ParseOne("master_campaign_top", dictionary["master_campaign_top"]);
					}
				}
			}
		}
		
		public static void ParseMasterData(List<string> downloadList)
		{
			float startTime = Time.realtimeSinceStartup;
            foreach (MasterDataHash masterData in DataManager.MasterDataHash)
            {
                // ダウンロード対象のマスターデータのみ処理する
                if (downloadList.Contains(masterData.FileName))
                {
                    String masterFile = FileUtility.GetPersistentDataPath() + "//mst/" + masterData.FileName;

                    if (FileUtility.IsFileExists(masterFile))
                    {
                        MemoryStream memoryStream = ZipUtility.ZipFileForMemoryStream(masterFile);
                        Dictionary<string, Byte[]> dictionary = ZipUtility.UnzipForBinary(memoryStream, masterDataKey);

                        foreach (KeyValuePair<string, Byte[]> keyValuePair in dictionary)
                        {
                            ParseMasterData parse = new ParseMasterData();
                            parse.Parse(keyValuePair.Value);
                        }
                    }
                    else
                    {
                        // ファイルが存在しない場合はハッシュ値をクリアして例外を投げる
                        DataManager.DownloadList.MasterDataHash = new List<MasterDataHash>();
                        UserPreferenceUtility.Save(Valdezo.Data.DataManager.UserPreference);
                        Dbg.Error("ParseMasterData: " + masterFile + "is broken");
                        throw new Exception("マスターファイル [" + masterFile + "] が存在しません。アプリを再起動してください");
                    }

                    setLog("MasterData:" + masterData.FileName + "展開完了：" + (Time.realtimeSinceStartup - startTime));
                }

            }
		}

        public static List<PlayerCardInfo> GetCardList(List<CardInfo> param)
        {
            List<PlayerCardInfo> result = new List<PlayerCardInfo>();
            foreach (CardInfo cardInfo in param)
            {
                result.Add(GetCard(cardInfo));
            }
            return result;
        }

        public static PlayerCardInfo GetCard(CardInfo param)
        {

            PlayerCardInfo result = new PlayerCardInfo();
            result.CardInfo = param;

            var masterCardEnumerable = DataManager.MasterData.MasterCard.Where(masterCard => param.CardId == masterCard.Card_id);
            {
                foreach (MasterCard readMasterData in masterCardEnumerable)
                {
                    result.MasterCard = readMasterData;

                    var masterCardRarityEnumerable = DataManager.MasterData.MasterCardRarity.Where(masterCardRarity => readMasterData.Rarity == masterCardRarity.Rarity);
                    {
                        foreach (MasterCardRarity readMasterData2 in masterCardRarityEnumerable)
                        {
                            result.MasterCardRarity = readMasterData2;
                        }
                    }
                }
            }

            {
                var masterCardLevelEnumerable = DataManager.MasterData.MasterCardLevel.Where(masterCardLevel => param.Level == masterCardLevel.Card_level);
                {
                    foreach (MasterCardLevel readMasterData in masterCardLevelEnumerable)
                    {
                        result.MasterCardLevel = readMasterData;
                    }
                }
            }

            {
                var masterCardSkillEnumerable = DataManager.MasterData.MasterCardSkill.Where(masterCardSkill => param.CardId == masterCardSkill.Card_id);
                {
                    foreach (MasterCardSkill readMasterData in masterCardSkillEnumerable)
                    {
                        result.MasterCardSkill = readMasterData;
                    }
                }
            }

            {
                var masterNormalSkillEnumerable = DataManager.MasterData.MasterNormalSkill.Where(masterNormalSkill => result.MasterCardSkill.Normal_skill_id == masterNormalSkill.Normal_skill_id && param.NormalSkillLevel == masterNormalSkill.Skill_level);
                {
                    foreach (MasterNormalSkill readMasterData in masterNormalSkillEnumerable)
                    {
                        result.MasterNormalSkill = readMasterData;
                    }
                }
            }

            {
                var LinesViceCardEnumerable = DataManager.MasterData.MasterLinesCard.Where(masterVoiceCard => result.MasterCard.Group_id == masterVoiceCard.Card_group_id);
                result.MasterLinesCard = new List<MasterLinesCard>();
                foreach (MasterLinesCard readMasterData in LinesViceCardEnumerable)
                {
                    result.MasterLinesCard.Add(readMasterData);
                }
            }

            if (!string.IsNullOrEmpty(param.PlayerCardId))
            {
                DataManager.PlayerData.DeckList.ForEach(delegate(PlayerDeckInfo deck)
                {
                    var idxEnumerable = deck.DeckInfo.PlayerCardIdList.Where(list => list.Contains(param.PlayerCardId)).Select(list => new { deckNumber = deck.DeckInfo.DeckIndex });
                    foreach (var idx in idxEnumerable)
                    {
                        result.UseDeck = (idx.deckNumber <= 0) ? false : true;
                    }
                });
            }

            return result;
        }

        public static List<PlayerCostumeInfo> GetCostumeList(List<CostumeInfo> param)
        {
            List<PlayerCostumeInfo> result = new List<PlayerCostumeInfo>();
            foreach (CostumeInfo costumeInfo in param)
            {
                result.Add(GetCostume(costumeInfo));
            }
            return result;
        }

        public static PlayerCostumeInfo GetCostume(CostumeInfo param)
        {

            PlayerCostumeInfo result = new PlayerCostumeInfo();
            result.CostumeInfo = param;

            var masterCostumeEnumerable = DataManager.MasterData.MasterCostume.Where(master => param.CostumeId == master.Costume_id);
            {
                foreach (MasterCostume readMasterData in masterCostumeEnumerable)
                {
                    result.MasterCostume = readMasterData;
                }
            }

            {
                var masterCostumeLevelEnumerable = DataManager.MasterData.MasterCostumeLevel.Where(master => param.Level == master.Costume_level);
                {
                    foreach (MasterCostumeLevel readMasterData in masterCostumeLevelEnumerable)
                    {
                        result.MasterCostumeLevel = readMasterData;
                    }
                }
            }

            {
                var masterCostumeSkillEnumerable = DataManager.MasterData.MasterCostumeSkill.Where(master => param.CostumeId == master.Costume_id);
                {
                    foreach (MasterCostumeSkill readMasterData in masterCostumeSkillEnumerable)
                    {
                        result.MasterCostumeSkill = readMasterData;
                    }
                }
            }

            {
                var masterBlowSkillEnumerable = DataManager.MasterData.MasterBlowSkill.Where(master => result.MasterCostumeSkill.Blow_skill_id == master.Blow_skill_id && param.BlowSkillLevel == master.Skill_level);
                {
                    foreach (MasterBlowSkill readMasterData in masterBlowSkillEnumerable)
                    {
                        result.MasterBlowSkill = readMasterData;
                    }
                }
            }

            {
                var masterCostumeLimitLevelupEnumerable = DataManager.MasterData.MasterCostumeLimitLevelup.Where(master => param.CostumeId == master.Costume_id && param.LimitLevel + 1 == master.Limit_level);
                result.MasterCostumeLimitLevelupList = new List<MasterCostumeLimitLevelup>();
                foreach (MasterCostumeLimitLevelup readMasterData in masterCostumeLimitLevelupEnumerable)
                {
                    result.MasterCostumeLimitLevelupList.Add(readMasterData);
                }
            }

            if (string.IsNullOrEmpty(param.PlayerCostumeId))
            {
                Debug.Log.Error("CostumeInfonいPlayerCostumeIdがありません");
            }

            result.UseDeck = false;
            if (!string.IsNullOrEmpty(param.PlayerCostumeId))
            {
                PlayerDeckInfo findDeck = DataManager.PlayerData.DeckList.Find(delegate(PlayerDeckInfo obj) { return obj.DeckInfo.HeadPlayerCostumeId == param.PlayerCostumeId || obj.DeckInfo.BodyPlayerCostumeId == param.PlayerCostumeId || obj.DeckInfo.FootPlayerCostumeId == param.PlayerCostumeId; });
                if (findDeck != null)
                {
                    result.UseDeck = true;
                }
            }

            result.UseAvatar = false;
            if (!string.IsNullOrEmpty(param.PlayerCostumeId))
            {
                PlayerAvatarInfo findAvatar = DataManager.PlayerData.AvatarList.Find(delegate(PlayerAvatarInfo obj) { return obj.AvatarInfo.EquipHeadPlayerCostumeId == param.PlayerCostumeId || obj.AvatarInfo.EquipBodyPlayerCostumeId == param.PlayerCostumeId || obj.AvatarInfo.EquipFootPlayerCostumeId == param.PlayerCostumeId; });
                if (findAvatar != null)
                {
                    result.UseAvatar = true;
                }
            }

            return result;
        }

        public static List<PlayerAvatarInfo> GetAvatarList(List<AvatarInfo> param)
        {
            List<PlayerAvatarInfo> result = new List<PlayerAvatarInfo>();
            foreach (AvatarInfo avatarInfo in param)
            {
                result.Add(GetAvatar(avatarInfo));
            }

            return result;
        }

        public static PlayerAvatarInfo GetAvatar(AvatarInfo param)
        {
            PlayerAvatarInfo playerAvatarInfo = new PlayerAvatarInfo();
            playerAvatarInfo.AvatarInfo = param;

            playerAvatarInfo.PlayerCharacterInfo = new PlayerCharacterInfo();

            var playerCostumesEnumerable = DataManager.PlayerData.CostumeList.Where(playerCostume => param.EquipHeadPlayerCostumeId == playerCostume.CostumeInfo.PlayerCostumeId);
            {
                foreach (var readPlayerData in playerCostumesEnumerable)
                {
                    playerAvatarInfo.HeadCostumeInfo = readPlayerData.CostumeInfo;
                    readPlayerData.UseAvatar = true;
                }
            }

            {
                var bodyCostumesEnumerable = DataManager.PlayerData.CostumeList.Where(playerCostume => param.EquipBodyPlayerCostumeId == playerCostume.CostumeInfo.PlayerCostumeId);
                {
                    foreach (var readPlayerData in bodyCostumesEnumerable)
                    {
                        playerAvatarInfo.BodyCostumeInfo = readPlayerData.CostumeInfo;
                        readPlayerData.UseAvatar = true;
                    }
                }
            }

            {
                var footCostumesEnumerable = DataManager.PlayerData.CostumeList.Where(playerCostume => param.EquipFootPlayerCostumeId == playerCostume.CostumeInfo.PlayerCostumeId);
                {
                    foreach (var readPlayerData in footCostumesEnumerable)
                    {
                        playerAvatarInfo.FootCostumeInfo = readPlayerData.CostumeInfo;
                        readPlayerData.UseAvatar = true;
                    }
                }
            }
                
            if(param.PlayerAvatarId == DataManager.PlayerData.PlayerInfo.FavoritePlayerAvatarId)
            {
                playerAvatarInfo.IsFavorite = true;
            }
            else
            {
                playerAvatarInfo.IsFavorite = false;
            }


            {
                var playerMasterAvatarEnumerable = DataManager.MasterData.MasterAvatar.Where(playerMasterAvatar => param.AvatarId == playerMasterAvatar.Avatar_id);
                {
                    foreach (MasterAvatar readMasterData in playerMasterAvatarEnumerable)
                    {
                        playerAvatarInfo.MasterAvatar = readMasterData;
                    }
                }
            }

            {
                var playerMasterAvatarLevelEnumerable = DataManager.MasterData.MasterAvatarLevel.Where(playerMasterAvatarLevel => param.Level == playerMasterAvatarLevel.Avatar_level);
                {
                    foreach (MasterAvatarLevel readMasterData in playerMasterAvatarLevelEnumerable)
                    {
                        playerAvatarInfo.MasterAvatarLevel = readMasterData;
                    }
                }
            }

            {
                var playerMasterLinesAvatarEnumerable = DataManager.MasterData.MasterLinesAvatar.Where(playerMasterLinesAvatar => param.AvatarId == playerMasterLinesAvatar.Avatar_id);
                playerAvatarInfo.MasterLinesAvatar = new List<MasterLinesAvatar>();
                foreach (MasterLinesAvatar readMasterData in playerMasterLinesAvatarEnumerable)
                {
                    playerAvatarInfo.MasterLinesAvatar.Add(readMasterData);
                }
            }

            playerAvatarInfo.MasterAvatarLevelupList = new List<PlayerMasterAvatarLevelup>();
            {
                var playerMasterAvatarLevelupEnumerable = DataManager.MasterData.MasterAvatarLevelup.Where(playerMasterAvatarLevelup => param.AvatarId == playerMasterAvatarLevelup.Avatar_id && param.Level == playerMasterAvatarLevelup.Avatar_level);
                {
                    foreach (MasterAvatarLevelup readMasterData in playerMasterAvatarLevelupEnumerable)
                    {
                        PlayerMasterAvatarLevelup playerMasterAvatarLevelup = new PlayerMasterAvatarLevelup();
                        playerMasterAvatarLevelup.MasterAvatarLevelup = readMasterData;

                        var playerMasterAvatarLevelupMaterialEnumerable = DataManager.MasterData.MasterAvatarLevelupMaterial.Where(playerMasterAvatarLevelupMaterial => readMasterData.Material_id == playerMasterAvatarLevelupMaterial.Avatar_levelup_material_id);
                        {
                            foreach (MasterAvatarLevelupMaterial readMasterData2 in playerMasterAvatarLevelupMaterialEnumerable)
                            {
                                playerMasterAvatarLevelup.MasterAvatarLevelupMaterial = readMasterData2;
                            }
                        }

                        playerAvatarInfo.MasterAvatarLevelupList.Add(playerMasterAvatarLevelup);
                    }
                }
            }

            List<MasterCharacter> playerMasterCharacterEnumerables = new List<MasterCharacter>();
            {
                MasterCharacter readMasterData4 = new MasterCharacter();
                {
                    foreach (MasterAvatar readMasterData3 in DataManager.MasterData.MasterAvatar)
                    {
                        foreach (MasterCharacter readMasterData4_ in DataManager.MasterData.MasterCharacter)
                        {
                            if (readMasterData3.Character_id == readMasterData4_.Character_id && param.AvatarId == readMasterData3.Avatar_id)
                            {
                                readMasterData4 = readMasterData4_;
                                playerMasterCharacterEnumerables.Add(readMasterData4);
                                break;
                            }
                        }
                    }

                    foreach (MasterCharacter readMasterData in playerMasterCharacterEnumerables)
                    {
                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacter = readMasterData;

                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacterCv = new MasterCharacterCv();
                        var playerMasterCharacterCvEnumerable = DataManager.MasterData.MasterCharacterCv.Where(masterCharacterCv => readMasterData.Character_cv_id == masterCharacterCv.Character_cv_id);
                        {
                            foreach (MasterCharacterCv readMasterData2 in playerMasterCharacterCvEnumerable)
                            {
                                playerAvatarInfo.PlayerCharacterInfo.MasterCharacterCv = readMasterData2;
                            }
                        }

                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacterGrade = new MasterCharacterGrade();
                        var playerMasterCharacterGradeEnumerable = DataManager.MasterData.MasterCharacterGrade.Where(masterCharacterGrade => readMasterData.Character_grade_id == masterCharacterGrade.Character_grade_id);
                        {
                            foreach (MasterCharacterGrade readMasterData2 in playerMasterCharacterGradeEnumerable)
                            {
                                playerAvatarInfo.PlayerCharacterInfo.MasterCharacterGrade = readMasterData2;
                            }
                        }

                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacterClass = new MasterCharacterClass();
                        var playerMasterCharacterClassEnumerable = DataManager.MasterData.MasterCharacterClass.Where(masterCharacterClass => readMasterData.Character_class_id == masterCharacterClass.Character_class_id);
                        {
                            foreach (MasterCharacterClass readMasterData2 in playerMasterCharacterClassEnumerable)
                            {
                                playerAvatarInfo.PlayerCharacterInfo.MasterCharacterClass = readMasterData2;
                            }
                        }

                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacterConstellation = new MasterCharacterConstellation();
                        var playerMasterCharacterConstellationEnumerable = DataManager.MasterData.MasterCharacterConstellation.Where(masterCharacterConstellation => readMasterData.Character_constellation_id == masterCharacterConstellation.Character_constellation_id);
                        {
                            foreach (MasterCharacterConstellation readMasterData2 in playerMasterCharacterConstellationEnumerable)
                            {
                                playerAvatarInfo.PlayerCharacterInfo.MasterCharacterConstellation = readMasterData2;
                            }
                        }

                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacterBlood = new MasterCharacterBlood();
                        var playerMasterCharacterBloodEnumerable = DataManager.MasterData.MasterCharacterBlood.Where(masterCharacterBlood => readMasterData.Character_blood_id == masterCharacterBlood.Character_blood_id);
                        {
                            foreach (MasterCharacterBlood readMasterData2 in playerMasterCharacterBloodEnumerable)
                            {
                                playerAvatarInfo.PlayerCharacterInfo.MasterCharacterBlood = readMasterData2;
                            }
                        }

                        playerAvatarInfo.PlayerCharacterInfo.MasterCharacterClub = new MasterCharacterClub();
                        var playerMasterCharacterClubEnumerable = DataManager.MasterData.MasterCharacterClub.Where(masterCharacterClub => readMasterData.Character_club_id == masterCharacterClub.Character_club_id);
                        {
                            foreach (MasterCharacterClub readMasterData2 in playerMasterCharacterClubEnumerable)
                            {
                                playerAvatarInfo.PlayerCharacterInfo.MasterCharacterClub = readMasterData2;
                            }
                        }

                        playerAvatarInfo.PlayerCharacterInfo.MasterLinesCharacter = new System.Collections.Generic.List<MasterLinesCharacter>();
                        var LinesCharacterEnumerable = DataManager.MasterData.MasterLinesCharacter.Where(masterCharacterClub => readMasterData.Character_id == masterCharacterClub.Character_id);

                        playerAvatarInfo.PlayerCharacterInfo.MasterLinesCharacter = new List<MasterLinesCharacter>();
                        foreach (MasterLinesCharacter masterLinesCharacter in LinesCharacterEnumerable)
                        {
                            playerAvatarInfo.PlayerCharacterInfo.MasterLinesCharacter.Add(masterLinesCharacter);
                        }
                    }

                    return playerAvatarInfo;
                }
            }
        }

        public static List<PlayerDeckInfo> GetDeckList(List<DeckInfo> param)
        {
            List<PlayerDeckInfo> result = new List<PlayerDeckInfo>();
            foreach (DeckInfo deckInfo in param)
            {
                result.Add(GetDeck(deckInfo));
            }

            return result;
        }

        public static PlayerDeckInfo GetDeck(DeckInfo param)
        {
            PlayerDeckInfo playerDeckInfo = new PlayerDeckInfo();
            playerDeckInfo.DeckInfo = param;

            playerDeckInfo.DeckDetail = new DeckDetail();

            return playerDeckInfo;
        }

        public static List<PlayerAvatarLevelupMaterialInfo> GetAvatarLevelupMaterialList(List<AvatarLevelupMaterialInfo> param)
        {
            List<PlayerAvatarLevelupMaterialInfo> result = new List<PlayerAvatarLevelupMaterialInfo>();
            foreach (AvatarLevelupMaterialInfo avatarLevelupMaterialInfo in param)
            {
                result.Add(GetAvatarLevelupMaterial(avatarLevelupMaterialInfo));
            }

            return result;
        }

        public static PlayerAvatarLevelupMaterialInfo GetAvatarLevelupMaterial(AvatarLevelupMaterialInfo param)
        {
            PlayerAvatarLevelupMaterialInfo result = new PlayerAvatarLevelupMaterialInfo();
            result.AvatarLevelupMaterialId = param.AvatarLevelupMaterialId;
            result.Count = param.Count;

            var avatarLevelupMaterialInfoEnumerable = DataManager.MasterData.MasterAvatarLevelupMaterial.Where(masterAvatarLevelupMaterialInfo => param.AvatarLevelupMaterialId == masterAvatarLevelupMaterialInfo.Avatar_levelup_material_id);
            {
                foreach (MasterAvatarLevelupMaterial readMasterData in avatarLevelupMaterialInfoEnumerable)
                {
                    result.AvatarLevelupMaterialInfo = readMasterData;
                }
            }

            return result;
        }

        public static List<PlayerCostumeLimitMaterialInfo> GetCostumeLimitMaterialList(List<CostumeLimitMaterialInfo> param)
        {
            List<PlayerCostumeLimitMaterialInfo> result = new List<PlayerCostumeLimitMaterialInfo>();
            foreach (CostumeLimitMaterialInfo costumeLimitMaterialInfo in param)
            {
                result.Add(GetCostumeLimitMaterial(costumeLimitMaterialInfo));
            }

            return result;
        }

        public static PlayerCostumeLimitMaterialInfo GetCostumeLimitMaterial(CostumeLimitMaterialInfo param)
        {
            PlayerCostumeLimitMaterialInfo result = new PlayerCostumeLimitMaterialInfo();
            result.CostumeLimitMaterialId = param.CostumeLimitMaterialId;
            result.Count = param.Count;

            var costumeLimitMaterialInfoInfoEnumerable = DataManager.MasterData.MasterCostumeLimitMaterial.Where(masterCostumeLimitMaterialInfo => param.CostumeLimitMaterialId == masterCostumeLimitMaterialInfo.Costume_limit_material_id);
            {
                foreach (MasterCostumeLimitMaterial readMasterData in costumeLimitMaterialInfoInfoEnumerable)
                {
                    result.MasterCostumeLimitMaterial = readMasterData;
                }
            }

            return result;
        }

        public static List<PlayerStageInfo> GetStageList(List<StageInfo> param, int musicType = 1)
        {
            List<PlayerStageInfo> result = new List<PlayerStageInfo>();
            foreach (StageInfo stageInfo in param)
            {
                PlayerStageInfo playerStageInfo = GetStage(stageInfo, musicType);
                if (playerStageInfo != null)
                {
                    result.Add(playerStageInfo);
                }
            }

            return result;
        }

        // StageInfo -> PlayerStageInfo
        public static PlayerStageInfo GetStage(StageInfo param, int musicType)
        {
            PlayerStageInfo playerStageInfo = new PlayerStageInfo();

            playerStageInfo.StageInfo = new StageInfo();
            playerStageInfo.StageInfo = param;

            playerStageInfo.MasterMusic = new MasterMusic();
            var masterMusicEnumerable = DataManager.MasterData.MasterMusic.Where(playerMasterMusic => (playerMasterMusic.Music_id != 10001) && param.MusicId == playerMasterMusic.Music_id);

            if (masterMusicEnumerable == null)
            {
                return null;
            }

			playerStageInfo.MasterMusic = masterMusicEnumerable.FirstOrDefault();

            // 引数で指定された音楽タイプ以外のデータは紐付けない
            if (playerStageInfo.MasterMusic == null || playerStageInfo.MasterMusic.Type != musicType)
            {
                return null;
            }

            playerStageInfo.MasterStage = new MasterStage();
            var masterStageEnumerable = DataManager.MasterData.MasterStage.Where(playerMasterStage => param.MusicId == playerMasterStage.Music_id && param.Difficulty == playerMasterStage.Difficulty);
			playerStageInfo.MasterStage = masterStageEnumerable.FirstOrDefault();

            playerStageInfo.MasterStageClearLotsList = new List<MasterStageClearLots>();
            var masterStageClearLotsEnumerable = DataManager.MasterData.MasterStageClearLots.Where(playerMasterStageClearLots => param.MusicId == playerMasterStageClearLots.Music_id && param.Difficulty == playerMasterStageClearLots.Difficulty);
            foreach (MasterStageClearLots readMasterData in masterStageClearLotsEnumerable)
            {
                playerStageInfo.MasterStageClearLotsList.Add(readMasterData);
            }

            playerStageInfo.MasterStageGetChanceList = new List<MasterStageGetChance>();
            var masterStageGetChanceEnumerable = DataManager.MasterData.MasterStageGetChance.Where(playerMasterStageGetChance => param.MusicId == playerMasterStageGetChance.Music_id && param.Difficulty == playerMasterStageGetChance.Difficulty);
            foreach (MasterStageGetChance readMasterData in masterStageGetChanceEnumerable)
            {
                playerStageInfo.MasterStageGetChanceList.Add(readMasterData);
            }

            playerStageInfo.MasterStageFirstRewardList = new List<MasterStageFirstReward>();
            var masterStageFirstRewardEnumerable = DataManager.MasterData.MasterStageFirstReward.Where(playerMasterStageFirstReward => param.MusicId == playerMasterStageFirstReward.Music_id && param.Difficulty == playerMasterStageFirstReward.Difficulty);
            foreach (MasterStageFirstReward readMasterData in masterStageFirstRewardEnumerable)
            {
                playerStageInfo.MasterStageFirstRewardList.Add(readMasterData);
            }

            playerStageInfo.MasterStageFriendlyReward = new MasterStageFriendlyReward();
            var masterMasterStageFriendlyRewardEnumerable = DataManager.MasterData.MasterStageFriendlyReward.Where(playerMasterStageFriendlyReward => param.MusicId == playerStageInfo.StageInfo.MusicId);
			playerStageInfo.MasterStageFriendlyReward = masterMasterStageFriendlyRewardEnumerable.FirstOrDefault();


            playerStageInfo.MasterMusicProfile = new MasterMusicProfile();
            var masterMusicProfileEnumerable = DataManager.MasterData.MasterMusicProfile.Where(playerMasterMusicProfile => param.MusicId == playerMasterMusicProfile.Music_id);
            playerStageInfo.MasterMusicProfile = masterMusicProfileEnumerable.FirstOrDefault();
            return playerStageInfo;
        }


        // DailyMusicInfo -> PlayerStageInfo
        public static List<PlayerStageInfo> GetDailyMusicList(List<DailyMusicInfo> param)
        {
            List<PlayerStageInfo> result = new List<PlayerStageInfo>();
            foreach (DailyMusicInfo dailyMusicInfo in param)
            {
                PlayerStageInfo playerStageInfo = GetDailyMusic(dailyMusicInfo);
                if (playerStageInfo != null && playerStageInfo.MasterMusic.Type == 2)
                {
                    result.Add(playerStageInfo);
                }
            }

            return result;
        }

        public static PlayerStageInfo GetDailyMusic(DailyMusicInfo param)
        {
            PlayerStageInfo playerDailyMusicInfo = new PlayerStageInfo();

            playerDailyMusicInfo.StageInfo = new StageInfo();
            playerDailyMusicInfo.DailyMusicInfo = new DailyMusicInfo();
            playerDailyMusicInfo.DailyMusicInfo = param;
            
            playerDailyMusicInfo.MasterStage = new MasterStage();
            if (DataManager.PlayerData.DailyStageList != null  && DataManager.PlayerData.DailyStageList.Count > 0) 
            {
                var playerStageInfoEnumerable = DataManager.PlayerData.DailyStageList.Where(playerStageInfo => param.MusicId == playerStageInfo.DailyMusicInfo.MusicId && param.Difficulty == playerStageInfo.DailyMusicInfo.Difficulty);
                foreach (var readPlayerData in playerStageInfoEnumerable)
                {
                    playerDailyMusicInfo.StageInfo = readPlayerData.StageInfo;
                }
            }
            else
            {
                var stageInfoEnumerable = DataManager.ResponseHomeLogin.StageList.Where(playerStageInfo => param.MusicId == playerStageInfo.MusicId && param.Difficulty == playerStageInfo.Difficulty);
                foreach (StageInfo readApiData in stageInfoEnumerable)
                {
                    playerDailyMusicInfo.StageInfo = readApiData;
                }
            }

            var stageInfoApiEnumerable = DataManager.MasterData.MasterStage.Where(playerMasterStage => param.MusicId == playerMasterStage.Music_id && param.Difficulty == playerMasterStage.Difficulty);
            {
                foreach (MasterStage readMasterData in stageInfoApiEnumerable)
                {
                    playerDailyMusicInfo.MasterStage = readMasterData;
                }

                playerDailyMusicInfo.MasterStageClearLotsList = new List<MasterStageClearLots>();
                var masterStageClearLotsEnumerable = DataManager.MasterData.MasterStageClearLots.Where(playerMasterStageClearLots => param.MusicId == playerMasterStageClearLots.Music_id && param.Difficulty == playerMasterStageClearLots.Difficulty);
                foreach (MasterStageClearLots readMasterData in masterStageClearLotsEnumerable)
                {
                    playerDailyMusicInfo.MasterStageClearLotsList.Add(readMasterData);
                }

                playerDailyMusicInfo.MasterStageGetChanceList = new List<MasterStageGetChance>();
                var masterStageGetChanceEnumerable = DataManager.MasterData.MasterStageGetChance.Where(playerMasterStageGetChance => param.MusicId == playerMasterStageGetChance.Music_id && param.Difficulty == playerMasterStageGetChance.Difficulty);
                foreach (MasterStageGetChance readMasterData in masterStageGetChanceEnumerable)
                {
                    playerDailyMusicInfo.MasterStageGetChanceList.Add(readMasterData);
                }

                playerDailyMusicInfo.MasterStageFirstRewardList = new List<MasterStageFirstReward>();
                var masterStageFirstRewardEnumerable = DataManager.MasterData.MasterStageFirstReward.Where(playerMasterStageFirstReward => param.MusicId == playerMasterStageFirstReward.Music_id && param.Difficulty == playerMasterStageFirstReward.Difficulty);
                foreach (MasterStageFirstReward readMasterData in masterStageFirstRewardEnumerable)
                {
                    playerDailyMusicInfo.MasterStageFirstRewardList.Add(readMasterData);
                }

                playerDailyMusicInfo.MasterStageFriendlyReward = new MasterStageFriendlyReward();
                var masterMasterStageFriendlyRewardEnumerable = DataManager.MasterData.MasterStageFriendlyReward.Where(playerMasterStageFriendlyReward => param.MusicId == playerDailyMusicInfo.DailyMusicInfo.MusicId);
                foreach (MasterStageFriendlyReward readMasterData in masterMasterStageFriendlyRewardEnumerable)
                {
                    playerDailyMusicInfo.MasterStageFriendlyReward = readMasterData;
                }

                playerDailyMusicInfo.MasterMusic = new MasterMusic();
                var sampMasterMusicInfoEnumerable = DataManager.MasterData.MasterMusic.Where(playerMasterMusic => param.MusicId == playerMasterMusic.Music_id);
                {
                    foreach (MasterMusic readMasterData in sampMasterMusicInfoEnumerable)
                    {
                        playerDailyMusicInfo.MasterMusic = readMasterData;
                    }
                }

                playerDailyMusicInfo.MasterMusicProfile = new MasterMusicProfile();
                var masterMusicProfileEnumerable = DataManager.MasterData.MasterMusicProfile.Where(playerMasterMusicProfile => param.MusicId == playerMasterMusicProfile.Music_id);
                foreach (var readMasterData in masterMusicProfileEnumerable)
                {
                    playerDailyMusicInfo.MasterMusicProfile = readMasterData;
                }

                return playerDailyMusicInfo;
            }
        }


        // ValdezoEventMusicList -> PlayerStageInfo
        public static List<PlayerStageInfo> GetSoulEventMusicList(List<ValdezoEventMusicList> param)
        {
            List<PlayerStageInfo> result = new List<PlayerStageInfo>();
            if (param != null)
            {
                foreach (ValdezoEventMusicList DataInfo in param)
                {
                    PlayerStageInfo playerDataInfo = GetSoulEventMusic(DataInfo);
                    if (playerDataInfo != null && playerDataInfo.MasterMusic.Type == 14)
                    {
                        result.Add(playerDataInfo);
                    }
                }
            }

            return result;
        }

        public static PlayerStageInfo GetSoulEventMusic(ValdezoEventMusicList param)
        {
            PlayerStageInfo playerSoulEventMusicInfo = new PlayerStageInfo();

            playerSoulEventMusicInfo.StageInfo = new StageInfo();
            playerSoulEventMusicInfo.SoulEventMusicInfo = new ValdezoEventMusicList();
            playerSoulEventMusicInfo.SoulEventMusicInfo = param;

            playerSoulEventMusicInfo.MasterStage = new MasterStage();
            var stageInfoEnumerable = DataManager.MasterData.MasterStage.Where(playerMasterStage => param.MusicId == playerMasterStage.Music_id && param.Difficulty == playerMasterStage.Difficulty);
            playerSoulEventMusicInfo.MasterStage = stageInfoEnumerable.FirstOrDefault();

            playerSoulEventMusicInfo.MasterStageClearLotsList = new List<MasterStageClearLots>();
            var masterStageClearLotsEnumerable = DataManager.MasterData.MasterStageClearLots.Where(playerMasterStageClearLots => param.MusicId == playerMasterStageClearLots.Music_id && param.Difficulty == playerMasterStageClearLots.Difficulty);
            foreach (MasterStageClearLots readMasterData in masterStageClearLotsEnumerable)
            {
                playerSoulEventMusicInfo.MasterStageClearLotsList.Add(readMasterData);
            }

            playerSoulEventMusicInfo.MasterStageGetChanceList = new List<MasterStageGetChance>();
            var masterStageGetChanceEnumerable = DataManager.MasterData.MasterStageGetChance.Where(playerMasterStageGetChance => param.MusicId == playerMasterStageGetChance.Music_id && param.Difficulty == playerMasterStageGetChance.Difficulty);
            foreach (MasterStageGetChance readMasterData in masterStageGetChanceEnumerable)
            {
                playerSoulEventMusicInfo.MasterStageGetChanceList.Add(readMasterData);
            }

            playerSoulEventMusicInfo.MasterStageFirstRewardList = new List<MasterStageFirstReward>();
            var masterStageFirstRewardEnumerable = DataManager.MasterData.MasterStageFirstReward.Where(playerMasterStageFirstReward => param.MusicId == playerMasterStageFirstReward.Music_id && param.Difficulty == playerMasterStageFirstReward.Difficulty);
            foreach (MasterStageFirstReward readMasterData in masterStageFirstRewardEnumerable)
            {
                playerSoulEventMusicInfo.MasterStageFirstRewardList.Add(readMasterData);
            }

            playerSoulEventMusicInfo.MasterStageFriendlyReward = new MasterStageFriendlyReward();
            var masterMasterStageFriendlyRewardEnumerable = DataManager.MasterData.MasterStageFriendlyReward.Where(playerMasterStageFriendlyReward => param.MusicId == playerSoulEventMusicInfo.SoulEventMusicInfo.MusicId);
            playerSoulEventMusicInfo.MasterStageFriendlyReward = masterMasterStageFriendlyRewardEnumerable.FirstOrDefault();

            playerSoulEventMusicInfo.MasterMusic = new MasterMusic();

            var sampMasterMusicInfoEnumerable = DataManager.MasterData.MasterMusic.Where(playerMasterMusic => param.MusicId == playerMasterMusic.Music_id);
            playerSoulEventMusicInfo.MasterMusic = sampMasterMusicInfoEnumerable.FirstOrDefault();


            playerSoulEventMusicInfo.MasterMusicProfile = new MasterMusicProfile();
            var masterMusicProfileEnumerable = DataManager.MasterData.MasterMusicProfile.Where(playerMasterMusicProfile => param.MusicId == playerMasterMusicProfile.Music_id);
            playerSoulEventMusicInfo.MasterMusicProfile = masterMusicProfileEnumerable.FirstOrDefault();


            return playerSoulEventMusicInfo;
        }



        public static List<PlayerFriendInfo> GetFriendList(List<FriendInfo> param)
        {
            List<PlayerFriendInfo> result = new List<PlayerFriendInfo>();

            return result;
        }




        // StoryInfo -> PlayerStoryInfo
        public static PlayerStoryInfo GetStory(StoryInfo param)
        {
            PlayerStoryInfo playerStoryInfo = new PlayerStoryInfo();

			playerStoryInfo.StoryInfo = param;

			var MasterStoryEnumerable = DataManager.MasterData.MasterStory.Where(playerMasterStory => param.StoryId == playerMasterStory.Story_id);
            {
                foreach (MasterStory readMasterData in MasterStoryEnumerable)
                {
                    playerStoryInfo.MasterStory = readMasterData;
                }
            }

            {
                var masterStoryRewardEnumerable = DataManager.MasterData.MasterStoryReward.Where(playerMasterStoryReward => param.StoryId == playerMasterStoryReward.Story_id);
                playerStoryInfo.MasterStoryRewardList = new List<MasterStoryReward>();
                foreach (MasterStoryReward readMasterData in masterStoryRewardEnumerable)
                {
                    playerStoryInfo.MasterStoryRewardList.Add(readMasterData);
                }
            }

            {
                var masterStoryInCharacterEnumerable = DataManager.MasterData.MasterStoryInCharacter.Where(playerStoryInCharacter => param.StoryId == playerStoryInCharacter.Story_id);
				playerStoryInfo.PlayerStoryInCharacterList = new List<PlayerStoryInCharacter>();

				foreach (MasterStoryInCharacter readMasterData in masterStoryInCharacterEnumerable)
				{
					PlayerStoryInCharacter playerStoryInCharacter = new PlayerStoryInCharacter();
					playerStoryInCharacter.MasterStoryInCharacter = readMasterData;

					var masterCharacterEnumerable = DataManager.MasterData.MasterCharacter.Where(masterCharacter => playerStoryInCharacter.MasterStoryInCharacter.Character_id == masterCharacter.Character_id);
					foreach (MasterCharacter readMasterData2 in masterCharacterEnumerable)
					{
						playerStoryInCharacter.MasterCharacter = readMasterData2;

						var masterCharacterCvEnumerable = DataManager.MasterData.MasterCharacterCv.Where(masterCharacterCv => playerStoryInCharacter.MasterCharacter.Character_cv_id == masterCharacterCv.Character_cv_id);
						foreach (MasterCharacterCv masterCharacterCv in masterCharacterCvEnumerable)
						{
							playerStoryInCharacter.MasterCharacterCv = masterCharacterCv;
						}
					
						var masterCharacterGradeEnumerable = DataManager.MasterData.MasterCharacterGrade.Where(masterCharacterGrade => playerStoryInCharacter.MasterCharacter.Character_grade_id == masterCharacterGrade.Character_grade_id);
						foreach (MasterCharacterGrade masterCharacterGrade in masterCharacterGradeEnumerable)
						{
							playerStoryInCharacter.MasterCharacterGrade = masterCharacterGrade;
						}
					
						var masterCharacterClassEnumerable = DataManager.MasterData.MasterCharacterClass.Where(masterCharacterClass => playerStoryInCharacter.MasterCharacter.Character_class_id == masterCharacterClass.Character_class_id);
						foreach (MasterCharacterClass masterCharacterClass in masterCharacterClassEnumerable)
						{
							playerStoryInCharacter.MasterCharacterClass = masterCharacterClass;
						}
					
						var masterCharacterConstellationEnumerable = DataManager.MasterData.MasterCharacterConstellation.Where(masterCharacterConstellation => playerStoryInCharacter.MasterCharacter.Character_constellation_id == masterCharacterConstellation.Character_constellation_id);
						foreach (MasterCharacterConstellation masterCharacterConstellation in masterCharacterConstellationEnumerable)
						{
							playerStoryInCharacter.MasterCharacterConstellation = masterCharacterConstellation;
						}
					
						var masterCharacterBloodEnumerable = DataManager.MasterData.MasterCharacterBlood.Where(masterCharacterBlood => playerStoryInCharacter.MasterCharacter.Character_blood_id == masterCharacterBlood.Character_blood_id);
						foreach (MasterCharacterBlood masterCharacterBlood in masterCharacterBloodEnumerable)
						{
							playerStoryInCharacter.MasterCharacterBlood = masterCharacterBlood;
						}
					
						var masterCharacterClubEnumerable = DataManager.MasterData.MasterCharacterClub.Where(masterCharacterClub => playerStoryInCharacter.MasterCharacter.Character_club_id == masterCharacterClub.Character_club_id);
						foreach (MasterCharacterClub masterCharacterClub in masterCharacterClubEnumerable)
						{
							playerStoryInCharacter.MasterCharacterClub = masterCharacterClub;
						}						
					}
					playerStoryInfo.PlayerStoryInCharacterList.Add(playerStoryInCharacter);
				}
				return playerStoryInfo;
			}
        }

        // StoryInfo (List) -> PlayerStoryInfo (List)
        public static List<PlayerStoryInfo> GetStoryList(List<StoryInfo> param)
        {
            List<PlayerStoryInfo> result = new List<PlayerStoryInfo>();
            if (param != null)
            {
                foreach (StoryInfo StoryInfo in param)
                {
                    result.Add(GetStory(StoryInfo));
                }
            }
            return result;
        }

        // AvatarEpisodeInfo -> PlayerEpisodeInfo
        public static PlayerEpisodeInfo GetEpisode(AvatarEpisodeInfo param)
        {
            PlayerEpisodeInfo playerEpisodeInfo = new PlayerEpisodeInfo();

            playerEpisodeInfo.AvatarEpisodeInfo = param;

            var masterEpisodeInfoEnumerable = DataManager.MasterData.MasterEpisode.Where(playerMasterEpisode => param.EpisodeId == playerMasterEpisode.Episode_id);
            playerEpisodeInfo.MasterEpisode = masterEpisodeInfoEnumerable.FirstOrDefault();

            if (playerEpisodeInfo.MasterEpisode != null)
            {
                var masterEpisodePrologueInfoEnumerable = DataManager.MasterData.MasterEpisodePrologue.Where(playerMasterEpisodePrologue => playerEpisodeInfo.MasterEpisode.Avatar_id == playerMasterEpisodePrologue.Avatar_id);
                playerEpisodeInfo.MasterEpisodePrologue = masterEpisodePrologueInfoEnumerable.FirstOrDefault();
            }

            var masterEpisodeRewardEnumerable = DataManager.MasterData.MasterEpisodeReward.Where(playerMasterEpisodeReward => param.EpisodeId == playerMasterEpisodeReward.Episode_id);
            playerEpisodeInfo.MasterEpisodeRewardList = new List<MasterEpisodeReward>();
            foreach (MasterEpisodeReward readMasterData in masterEpisodeRewardEnumerable)
            {
                playerEpisodeInfo.MasterEpisodeRewardList.Add(readMasterData);
            }

            return playerEpisodeInfo;
        }

        // Genarate PlayerEpisodeInfo (List) Utility
        // AvatarEpisodeInfo (List) -> PlayerEpisodeInfo (List)
        public static List<PlayerEpisodeInfo> GetEpisodeList(List<AvatarEpisodeInfo> param)
        {
            List<PlayerEpisodeInfo> result = new List<PlayerEpisodeInfo>();
            if (param != null)
            {
                foreach (AvatarEpisodeInfo AvatarEpisodeInfo in param)
                {
                    result.Add(GetEpisode(AvatarEpisodeInfo));
                }
            }
            return result;
        }

        public static List<PlayerStoryInfo> GetFriendList(List<PlayerStoryInfo> param)
        {
            List<PlayerStoryInfo> result = new List<PlayerStoryInfo>();

            return result;
        }

        // AvatarVoiceInfo -> PlayerAvatarVoiceInfo
        public static List<PlayerAvatarVoiceInfo> GetAvatarVoiceList(List<AvatarVoiceInfo> param)
        {
            List<PlayerAvatarVoiceInfo> result = new List<PlayerAvatarVoiceInfo>();
            foreach (AvatarVoiceInfo avatarVoice in param)
            {
                PlayerAvatarVoiceInfo playerAvatarVoiceInfo = GetAvatarVoice(avatarVoice);
                result.Add(playerAvatarVoiceInfo);
            }

            return result;
        }

        public static PlayerAvatarVoiceInfo GetAvatarVoice(AvatarVoiceInfo param)
        {
            PlayerAvatarVoiceInfo playerAvatarVoiceInfo = new PlayerAvatarVoiceInfo();
            playerAvatarVoiceInfo.AvatarVoiceInfo = param;

            var masterVoiceAvatarInfoEnumerable = DataManager.MasterData.MasterAvatarLibrary.Where(masterVoiceAvatar => param.AvatarId == masterVoiceAvatar.Avatar_id && param.VoiceNoList.Contains(masterVoiceAvatar.Avatar_library_id));
            foreach (MasterAvatarLibrary readMasterData in masterVoiceAvatarInfoEnumerable)
            {
                playerAvatarVoiceInfo.MasterAvatarLibrary.Add(readMasterData);
            }

            return playerAvatarVoiceInfo;
        }

        #region " master clear total recode select utili "
		
		public static int GetMusicReleaseLevelById(int music_id){
						
			MasterMusicRelease musicRelease;
			if((musicRelease=DataManager.MasterData.MasterMusicRelease.Find(obj => obj.Music_id==music_id))!=null){
				return musicRelease.Player_level;
			}
			return -1;
		}


		
		/// <summary>
		/// 特殊楽曲IDとレコードのDictionaryを取得する
		/// </summary>
		public static Dictionary<int, int> GetMusicTotalRecodeDictionary()
		{
			Dictionary<int, int> result = new Dictionary<int, int>();

			foreach(MasterMusic music in DataManager.MasterData.MasterMusic)
			{
				if(music.Type != MasterDataUtility.specialMusicTypeId)
				{
					continue;
				}
				foreach(MasterMission mission in DataManager.MasterData.MasterMission)
				{
					//リワードステージのみをチェック対象とする
					if(mission.Type != MasterDataUtility.rewardStageTypeId || mission.Id != music.Music_id)
					{
						continue;
					}
					foreach(MasterMissionParameter parameter in DataManager.MasterData.MasterMissionParameter)
					{
						if(mission.Mission_id != parameter.Mission_id)
						{
							continue;
						}
						//リワードステージは通算レコードが1種類のみの想定
						if(parameter.Clear_type != MasterDataUtility.clearTotalRecodeTypeId)
						{
							Debug.Log.Error("該当ミッションのクリアタイプが通算レコード(Clear_type = 37)ではない" + " / Mission_id:" + mission.Mission_id + " / Clear_type:" + parameter.Clear_type);
							break;
						}
						result.Add(mission.Id, parameter.Clear_param1);
						break;
					}
					//リワードステージは1個のみの想定
					break;
				}
			}
			
			return result;
		}
        #endregion

        // MissionInfo_List -> PlayerMissionInfo
        public static List<PlayerMissionInfo> GetMissionList(List<MissionInfo> param)
        {
            List<PlayerMissionInfo> result = new List<PlayerMissionInfo>();
            foreach (MissionInfo missionInfo in param)
            {
                result.Add(GetMission(missionInfo));
            }

            return result;
        }
        // MissionInfo -> PlayerMissionInfo
        public static PlayerMissionInfo GetMission(MissionInfo param)
        {
            PlayerMissionInfo playerMissionInfo = new PlayerMissionInfo();

            playerMissionInfo.MissionInfo = new MissionInfo();
            playerMissionInfo.MissionInfo = param;

            var missionInfoEnumerable = DataManager.MasterData.MasterMission.Where(playerMasterMission => param.MissionId == playerMasterMission.Mission_id);
            if (missionInfoEnumerable == null)
            {
                return null;
            }
            foreach (MasterMission readMasterData in missionInfoEnumerable)
            {
                playerMissionInfo.MasterMission = readMasterData;
            }

            return playerMissionInfo;
        }

        #region logger
        /// <summary>
        /// Writes a system info log.
        /// </summary>
        private static void setLog(string message)
        {
#if UNITY_ENVIRONMENT && (UNITY_EDITOR || UNITY_IOS || UNITY_ANDROID)

#if SYSLOG_INFO
            Debug.Log.System.Info(message);
#endif
#endif
        }
        #endregion
    }
}

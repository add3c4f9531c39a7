/*
 * Builds the MainHub scene on one canvas. It first makes the windows, each a group carrying its
 * controller: connection loading, access request, reset confirmation, daily info, message list,
 * message content, reward and finished challenge, several of them given prefabs for the rows they
 * list. It then builds the hub itself: user information, experience fill, IMC and the character
 * view. Three sections (You, Map, Options) go to a SectionManager in that order, with one
 * ChangeSection button per index. Click, Audio and TaskPrefab are helpers used along the way, and
 * Assets.Customization feeds both the reward window and the wardrobe.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example.Scenes
{
    public static class MainHubBuilder
    {
        [Scene("MainHub")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var data = Assets.Customization;

            var loading = Kit.Group(canvas, "ConnectionLoading", 0).gameObject.Add<ConnectionLoading>();
            loading.Set("result", Kit.Label(loading.transform, "result"));

            var request = Kit.Group(canvas, "AccessRequestWindow", 0).gameObject.Add<AccessRequestWindow>();
            var panel = Kit.Node("panel", request.transform).transform;
            request.Set("panel", panel).Set("description", Kit.Label(panel, "description"));
            Kit.Button(panel, "Agree", request.Agree);
            Kit.Button(panel, "Disagree", request.Disagree);

            var confirm = Kit.Group(canvas, "ConfirmResetWindow", 0).gameObject.Add<ConfirmResetWindow>();
            // group is the CanvasGroup on the window's own object. GetComponent returns null if
            // Kit.Group did not add one.
            confirm.Set("group", confirm.GetComponent<CanvasGroup>());
            Kit.Button(confirm.transform, "Confirm", confirm.Confirm);
            Kit.Button(confirm.transform, "Close", confirm.Close);

            var daily = Kit.Group(canvas, "DailyInfo", 0).gameObject.Add<DailyInfo>();
            daily.Set("group", daily.GetComponent<CanvasGroup>()).Set("dayHeader", Kit.Label(daily.transform, "dayHeader"));
            daily.Set("challengeRoot", Kit.Node("challengeRoot", daily.transform).transform);
            // The challenge prefab holds only a label, while the mission prefab below is a full
            // MissionButton with images, labels and its own click.
            var challenge = Kit.Prefab("challengePrefab");
            Kit.Label(challenge.transform, "challenge");
            daily.Set("challengePrefab", challenge).Set("missionRoot", Kit.Node("missionRoot", daily.transform).transform);
            var mission = Kit.Prefab("Play").Add<MissionButton>();
            mission.appData = Assets.App;
            mission.background = Kit.Image(mission.transform, "background");
            mission.header = Kit.Label(mission.transform, "header");
            mission.icon = Kit.Image(mission.transform, "icon");
            mission.completedIcon = Kit.Image(mission.transform, "completedIcon");
            // The Concluída label is a child of completedIcon's object, so it is hidden whenever
            // that icon's object is deactivated.
            Kit.Label(mission.completedIcon.transform, "completed", "Concluída");
            Click(mission, mission.Play);
            daily.Set("missionPrefab", mission.gameObject);
            Kit.Button(daily.transform, "Close", daily.Close);

            var list = Kit.Group(canvas, "MessageListWindow", 0).gameObject.Add<MessageListWindow>();
            list.Set("group", list.GetComponent<CanvasGroup>()).Set("messageRoot", Kit.Node("messageRoot", list.transform).transform);
            var ui = Kit.Prefab("Effect").Add<MessageUI>();
            // Each name is both the field set on MessageUI and the name of its new label.
            foreach (var field in new[] { "mailerName", "shortDescription", "date" }) ui.Set(field, Kit.Label(ui.transform, field));
            ui.Set("icon", Kit.Image(ui.transform, "icon"));
            Click(ui, ui.Effect);
            list.Set("messagePrefab", ui.gameObject);
            Kit.Button(list.transform, "Close", list.Close);

            var content = Kit.Group(canvas, "MessageContentWindow", 0).gameObject.Add<MessageContentWindow>();
            foreach (var field in new[] { "text", "mailerName", "date" }) content.Set(field, Kit.Label(content.transform, field));
            content.Set("rewardHeader", Kit.Label(content.transform, "rewardHeader", "Recompensa"));
            content.Set("rewardButton", Kit.Button(content.transform, "GetReward", content.GetReward));
            content.Set("characterVisualization", Kit.Character(content.transform, "characterVisualization"));
            Kit.Button(content.transform, "Close", content.Close);

            var reward = Kit.Group(canvas, "RewardReceivingWindow", 0).gameObject.Add<RewardReceivingWindow>();
            reward.Set("data", data).Set("rewardName", Kit.Label(reward.transform, "rewardName"));
            reward.Set("itemRoot", Kit.Node("itemRoot", reward.transform).transform);
            reward.Set("expIcon", Kit.Prefab("expIcon")).Set("healthIcon", Kit.Prefab("healthIcon"));
            // Makes three separate clothe icon prefabs. ToList runs the lambda right away, so all
            // three Kit.Prefab calls happen here and not on a later enumeration.
            reward.Set("clotheIcons", Enumerable.Range(0, 3).Select(i =>
            {
                var icon = Kit.Prefab("clotheIcon");
                // Item.image is the Image added to the same prefab object, not to a child.
                icon.Add<Item>().Set("image", icon.Add<Image>());
                return icon;
            }).ToList());

            var finish = Kit.Group(canvas, "FinishChallengeWindow", 0).gameObject.Add<FinishChallengeWindow>();
            finish.Set("canvasGroup", finish.GetComponent<CanvasGroup>()).Set("rect", finish.transform);
            // Makes three Animators, all named particles and all children of the window, each
            // deactivated as it is made.
            finish.Set("particles", Enumerable.Range(0, 3).Select(i =>
            {
                var particle = finish.transform.Add<Animator>("particles");
                particle.gameObject.SetActive(false);
                return particle;
            }).ToList());
            finish.Set("source", Audio(finish.transform, "source", "fogos"));

            // MainHub, MapSection and OptionsSection all receive the same Assets.Generator.
            canvas.Add<MainHub>("MainHub").generator = Assets.Generator;
            var info = canvas.Add<UserInformation>("UserInformation");
            foreach (var field in new[] { "userName", "userLevelNumber", "userHealths" }) info.Set(field, Kit.Label(info.transform, field));
            var indicator = info.transform.Add<LevelIndicator>("levelIndicator");
            // indicator.Set returns the indicator with experienceCircle already assigned, and that
            // indicator is what info stores as levelIndicator.
            info.Set("levelIndicator", indicator.Set("experienceCircle", Kit.Image(indicator.transform, "experienceCircle")));
            var fill = canvas.Add<ExperienceFill>("ExperienceFill");
            fill.Set("expFill", Kit.Image(fill.transform, "expFill")).Set("levelText", Kit.Label(fill.transform, "levelText"));
            var imc = canvas.Add<IMC>("IMC");
            imc.Set("imcText", Kit.Label(imc.transform, "imcText"));
            Kit.Character(canvas, "CharacterVisualization");

            var you = Kit.Group(canvas, "YouSection", 0).gameObject.Add<YouSection>();
            you.Set("scroll", you.transform.Add<ScrollRect>("scroll"));
            var board = you.transform.Add<DataBoard>("DataBoard");
            // Each of the eight names is set on DataBoard as a label with that same name.
            foreach (var field in new[] { "weightText", "heightText", "glicemiaText", "percGorduraText", "percMassaMagraText", "percHidratacaoText", "circunfQuadrilText", "circunfCinturaText" })
            {
                board.Set(field, Kit.Label(board.transform, field));
            }
            // Makes two graphs, weightGraph and glicemiaGraph. Each is told its measure by the
            // same string and given its own point prefab, point root and label.
            foreach (var measure in new[] { "weight", "glicemia" })
            {
                var graph = you.transform.Add<Graph>(measure + "Graph").Set("measure", measure).Set("pointPrefab", Kit.Prefab("point"));
                graph.Set("pointRoot", Kit.Node("pointRoot", graph.transform).transform).Set("label", Kit.Label(graph.transform, "label"));
            }
            Kit.Button(you.transform, "BackToTop", you.BackToTop);
            // The wardrobe: a button for each item, calling the Equip method of its slot.
            var wardrobe = Kit.Node("wardrobe", you.transform).transform;
            // The foreach variable is new on each pass, so each lambda equips its own item rather
            // than the last one.
            foreach (var item in data.allHeadClothes) Kit.Button(wardrobe, "EquipHeadItem", () => data.EquipHeadItem(item));
            foreach (var item in data.allBodyClothes) Kit.Button(wardrobe, "EquipBodyItem", () => data.EquipBodyItem(item));
            foreach (var item in data.allLegsClothes) Kit.Button(wardrobe, "EquipLegItem", () => data.EquipLegItem(item));

            var map = Kit.Group(canvas, "MapSection", 0).gameObject.Add<MapSection>();
            map.challengeListData = Assets.Challenges;
            map.generator = Assets.Generator;
            map.challengeButtonPrefab = TaskPrefab();
            map.root = Kit.Node("root", map.transform).transform;
            map.scrollView = map.transform.Add<ScrollRect>("scrollView");
            map.positions = Kit.Node("positions", map.transform).transform;
            // The 21 position nodes zigzag upward, 200 units apart and alternating sides: i = 0
            // gives (-150, 0), i = 1 gives (150, 200) and i = 20 gives (-150, 4000).
            for (int i = 0; i < 21; i++) Kit.Node("position", map.positions).transform.anchoredPosition = new Vector2(i % 2 == 0 ? -150 : 150, 200 * i);
            map.messageListButton = map.transform.Add<MessageListButton>("OpenMessageList");
            // unreadIcon stores the label's GameObject, not the label.
            map.messageListButton.Set("unreadIcon", Kit.Label(map.messageListButton.transform, "unreadIcon", "Nova mensagem!").gameObject);
            Click(map.messageListButton, map.messageListButton.OpenMessageList);
            // Makes two level buttons, both for SMART_CRUSH. Their levelIndex values are 0 and 1,
            // and they are labelled Fase 1 and Fase 2 by adding one to the index.
            for (int i = 0; i < 2; i++)
            {
                var level = map.transform.Add<LevelButton>("OpenGame");
                level.game = GameType.SMART_CRUSH;
                level.levelIndex = i;
                level.Set("levelName", Kit.Label(level.transform, "levelName", "Fase " + (i + 1))).Set("icon", Kit.Image(level.transform, "icon"));
                Click(level, level.OpenGame);
            }

            var options = Kit.Group(canvas, "OptionsSection", 0).gameObject.Add<OptionsSection>();
            options.generator = Assets.Generator;
            options.musicButtonIcon = Kit.Label(options.transform, "musicButtonIcon", "Música ligada").gameObject;
            options.sfxButtonIcon = Kit.Label(options.transform, "sfxButtonIcon", "Sons ligados").gameObject;
            options.notificationStatus = Kit.Label(options.transform, "notificationStatus");
            options.challengeDescriptionText = Kit.Label(options.transform, "challengeDescriptionText");
            Kit.Button(options.transform, "LogOff", options.LogOff);
            Kit.Button(options.transform, "ToggleMusicVolume", options.ToggleMusicVolume);
            Kit.Button(options.transform, "ToggleSfxVolume", options.ToggleSfxVolume);
            Kit.Button(options.transform, "RescheduleNotifications", options.RescheduleNotifications);
            Kit.Button(options.transform, "GenerateMessage", options.GenerateMessage);
            Kit.Button(options.transform, "OpenResetConfirmation", options.OpenResetConfirmation);

            // The list order fixes the section indexes: 0 is You, 1 is Map and 2 is Options.
            var sections = canvas.Add<SectionManager>("SectionManager").Set("sections", new List<Section> { you, map, options });
            for (int i = 0; i < 3; i++)
            {
                // A fresh copy is needed on each pass. Without it the lambdas would share i, and
                // once the loop ends every button would call ChangeSection(3).
                int index = i;
                Kit.Button(canvas, "ChangeSection" + i, () => sections.ChangeSection(index));
            }

            // The hub's own music gives way to a player kept from an earlier scene.
            Kit.Music("musica-hub");
            // The clique source is given a VolumeManager of type SFX.
            Audio(canvas, "sound", "clique").gameObject.Add<VolumeManager>().type = MusicType.SFX;
        }

        /// <summary>
        /// A day's marker on the map: its number, circles, beating background and star.
        /// </summary>
        static GameObject TaskPrefab()
        {
            var prefab = Kit.Prefab("Action");
            prefab.Add<CanvasGroup>();
            var task = prefab.Add<TaskPosition>().Set("todayTaskColor", new List<Color> { Color.white, Color.green, Color.green });
            task.Set("number", Kit.Label(prefab.transform, "number"));
            foreach (var field in new[] { "outerCircle", "innerCircle", "background", "starIcon" }) task.Set(field, Kit.Image(prefab.transform, field));
            // GetChild relies on each Kit call above adding exactly one child, in order: 0 number,
            // 1 outerCircle, 2 innerCircle, 3 background, 4 starIcon. So Hoje goes under
            // background and the star under starIcon, and adding any child earlier shifts both.
            Kit.Label(prefab.transform.GetChild(3), "today", "Hoje");
            Kit.Label(prefab.transform.GetChild(4), "star", "★");
            Click(task, task.Action);
            return prefab;
        }

        /// <summary>
        /// Adds a Button to the target's GameObject and registers action as its click listener.
        /// </summary>
        static void Click(Component target, UnityAction action) => target.gameObject.Add<Button>().onClick.AddListener(action);

        /// <summary>
        /// Makes a named child AudioSource whose clip is a new AudioClip carrying only the given
        /// clip name.
        /// </summary>
        static AudioSource Audio(Transform parent, string name, string clip)
        {
            var source = parent.Add<AudioSource>(name);
            source.clip = new AudioClip { name = clip };
            return source;
        }
    }
}

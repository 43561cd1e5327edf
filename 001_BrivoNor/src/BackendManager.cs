/*
 * Connects the Unity game to its backend services. It picks a set of service URLs by build type,
 * then builds an auth helper and three API clients at Awake. It keeps the player's score, group
 * settings, level results and quiz answers in memory. PullFullStateAsync loads the server state
 * once sign-in settles, and only after that succeeds does Update start hashing the score each
 * frame and posting it when it changes. New results go into the local dictionaries under the
 * current GroupId and are pushed to server collections without waiting. Completion checks such as
 * IsLevelDone read those dictionaries against level data from LevelsScoreManager.
 */
using Firebase;
using Torranor.OIDC;
using Microsoft.Kiota.Abstractions.Authentication;
using Rethink.Sdk;
using Rethink.Sdk.Collections.Item.Push;
using Rethink.Sdk.Models;
using BrivoNor.Sdk;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Localization.Sdk;
using UnityEngine;

/// <summary>
/// A scene-wide holder for the backend clients and cached player data, reached by other code
/// through Instance.
/// </summary>
public class BackendManager : MonoBehaviour
{
    /// <summary>
    /// One set of service base URLs, serializable so each environment can be filled in through the
    /// Inspector.
    /// </summary>
    [Serializable]
    private class EnvUrls
    {
        public string ApiUrl;
        public string AuthUrl;
        public string AiUrl;
        public string LocalizationUrl;
    }

    private static BackendManager _instance;

    [SerializeField] private EnvUrls _editorUrls;
    [SerializeField] private EnvUrls _devUrls;
    [SerializeField] private EnvUrls _prodUrls;

    [SerializeField]
    private string _authClient;

    /// <summary>
    /// Finds the scene instance the first time it is needed; the Unity object truth test also finds
    /// it again after the cached object is destroyed.
    /// </summary>
    public static BackendManager Instance => _instance
        ? _instance
        : _instance = FindAnyObjectByType<BackendManager>();

    /// <summary>
    /// The editor is checked first because the debug build flag is also true in the editor, so
    /// editor runs use the editor URLs and only non-editor development builds use the dev URLs.
    /// </summary>
    private EnvUrls Urls
    {
        get
        {
            if (Application.isEditor)
                return _editorUrls;
            if (Debug.isDebugBuild)
                return _devUrls;

            return _prodUrls;
        }
    }
    /// <summary>
    /// A new value on every Awake, sent with each collection upload so that entries can be grouped
    /// by run.
    /// </summary>
    public Guid SessionId { get; private set; }

    public IAuthState AuthState => AuthHelper.State;
    /// <summary>
    /// Changing this, including through AddLevelProgress, is what triggers the automatic score
    /// upload in Update.
    /// </summary>
    public int GlobalScore { get; set; }

    public RethinkLifeClient Client { get; private set; }
    public BrivoNorClient AiClient { get; private set; }
    public LocalizationClient LocalizationClient { get; private set; }
    public AuthHelper AuthHelper { get; private set; }
    /// <summary>
    /// False when Settings is null, as well as when the group turns AI off.
    /// </summary>
    public bool UseAi => Settings is { UseAi: true };
    
    /// <summary>
    /// The key under which new results are stored and the filter used by the completion checks;
    /// Guid.Empty when the server group had no ID.
    /// </summary>
    public Guid GroupId { get; set; }
    
    public GroupSettings Settings { get; set; }

    /// <summary>
    /// Results keyed by group ID, each list kept in load order and then append order;
    /// PullFullStateAsync replaces the whole dictionary.
    /// </summary>
    Dictionary<Guid, List<FirebaseLevelProgressModel>> _currentUserLevelsProgress = new();
    Dictionary<Guid, List<FirebaseQuizResponseModel>> _currentUserQuizResponses = new();

    public class GroupSettings
    {
        public bool UseAi { get; set; }
        /// <summary>
        /// Starts with entries for keys 1 to 4, each with BullyMode false.
        /// </summary>
        public Dictionary<int, RethinkLifeLevelSettings> LevelSettings { get; set; } = new()
        {
            [1] = new(),
            [2] = new(),
            [3] = new(),
            [4] = new()
        };
        public EGameMode AppMode { get; set; }
        public int UnlockAfterDays { get; set; }
    }
    public sealed class RethinkLifeLevelSettings
    {
        public bool BullyMode { get; set; }
    }

    private AuthHelper CreateAuthHelper()
    {
        // The object stays inactive while the component is added, so the helper's Awake and
        // OnEnable run only on SetActive(true), after ClientId, AuthUrl and CacheFileName are set.
        var helperObject = new GameObject();
        helperObject.SetActive(false);
        var helper = helperObject.AddComponent<AuthHelper>();
        helper.ClientId = _authClient;
        helper.AuthUrl = Urls.AuthUrl;

        // The cache file name depends on the client ID and the auth URL, so each environment keeps
        // its own sign-in cache.
        var hash = new Hash128();
        hash.Append(helper.ClientId);
        hash.Append(helper.AuthUrl);
        helper.CacheFileName = $"auth_cache_{hash}.json";

        helperObject.SetActive(true);
        // Survives scene loads so that the sign-in state persists.
        DontDestroyOnLoad(helperObject);

        return helper;
    }

    private void Awake()
    {
        SessionId = Guid.NewGuid();
            
        AuthHelper = CreateAuthHelper();

        // Each API gets its own token provider bound to its own base URL, while the localization
        // client sends no credentials.
        var backendAdapter = new UnityWebRequestAdapter(new BaseBearerTokenAuthenticationProvider(new AuthHelperTokenProvider(AuthHelper, Urls.ApiUrl)))
        {
            BaseUrl = Urls.ApiUrl
        };
        
        var aiAdapter = new UnityWebRequestAdapter(new BaseBearerTokenAuthenticationProvider(new AuthHelperTokenProvider(AuthHelper, Urls.AiUrl)))
        {
            BaseUrl = Urls.AiUrl
        };
                
        Client = new RethinkLifeClient(backendAdapter);
        AiClient = new BrivoNorClient(aiAdapter);
        LocalizationClient = new LocalizationClient(new UnityWebRequestAdapter(new AnonymousAuthenticationProvider())
        {
            BaseUrl = Urls.LocalizationUrl
        });
    }
    
    /// <summary>
    /// Only GlobalScore feeds the hash, so only score changes trigger an upload.
    /// </summary>
    private Hash128 GetHash()
    {
        var ret = new Hash128();
        ret.Append(GlobalScore);
        return ret;
    }
    
    /// <summary>
    /// Null means uploads are off: while signed out, and after sign-in until PullFullStateAsync has
    /// loaded everything. Otherwise it holds the hash of the last uploaded or downloaded score.
    /// </summary>
    private Hash128? _hash;

    private void Update()
    {
        // Signing out clears the hash, so after a new sign-in uploads wait for another full pull.
        if (AuthState is not SignedIn)
        {
            _hash = null;
            return;
        }
        else if (_hash == null)
        {
            //wait after sign in to start uploading state
            return;
        }
        
        // For example, a score going from 40 to 45 gives a new hash. The hash is stored before the
        // upload starts, so the next frame does not post again, and a failed upload is only logged
        // and not retried until the score changes.
        var newHash = GetHash();
        if (_hash != newHash)
        {
            _hash = newHash;
            UploadStateAsync();
        }
    }

    /// <summary>
    /// Update does not await this; exceptions are caught and logged here.
    /// </summary>
    private async Task UploadStateAsync()
    {
        try
        {
            var request = new UpdateUserStateRequest
            {
                GlobalScore = GlobalScore
            };
            await Client.User.State.PostAsync(request);
            Debug.Log("Upload successful.");
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    /// <summary>
    /// False when the state or the group could not be fetched; the error is logged.
    /// </summary>
    private async Task<bool> DownloadUserDataAsync()
    {
        try
        {
            var userState = await Client.User.State.GetAsync();
            if (userState != null)
            {
                // A missing score on the server leaves the local score unchanged.
                if (userState.GlobalScore is { } score)
                    GlobalScore = score;
            }

            // A failure here throws into the catch below, so it also makes this method return
            // false.
            await PullGroupDataAsync();
            return true;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            return false;
        }
    }
    
    /// <summary>
    /// Request or parse errors reach the caller, since nothing here catches them.
    /// </summary>
    public async Task PullGroupDataAsync()
    {
        var group = await Client.Groups.ActiveUserGroup.GetAsync();
        // The whole Settings object is rebuilt from the group's JSON text, replacing any earlier
        // one.
        Settings = System.Text.Json.JsonSerializer.Deserialize<GroupSettings>(group.Json);
        GroupId = group.Id ?? Guid.Empty;
        Debug.Log($"Current group ID: {GroupId}");
        Debug.Log("Json " + group.Json);

    }

    public async Task PullFullStateAsync()
    {
        // Waits frame by frame while the auth helper is busy, so no request goes out before its
        // sign-in work finishes.
        while (AuthState.IsDoingWork)
            await Awaitable.NextFrameAsync();

        // A failure here is logged, but both collections are still fetched.
        bool downloaded = await DownloadUserDataAsync();

        try
        {
            // Each collection list comes back as JSON that maps group IDs to lists of entries.
            var levelsProgressNode =
                await System.Text.Json.Nodes.JsonNode.ParseAsync(await Client.Collections["gameResults"].List
                    .GetAsync());
            _currentUserLevelsProgress =
                System.Text.Json.JsonSerializer
                    .Deserialize<Dictionary<Guid, List<FirebaseLevelProgressModel>>>(levelsProgressNode);
            Debug.Log($"Downloaded {_currentUserLevelsProgress.Sum(a => a.Value.Count)} levels.");
            
            var quizResponsesNode =
                await System.Text.Json.Nodes.JsonNode.ParseAsync(await Client.Collections["quizResponses"].List
                    .GetAsync());
            _currentUserQuizResponses =
                System.Text.Json.JsonSerializer
                    .Deserialize<Dictionary<Guid, List<FirebaseQuizResponseModel>>>(quizResponsesNode);
            Debug.Log($"Downloaded {_currentUserQuizResponses.Sum(a => a.Value.Count)} quiz responses.");

            // Set only after the state, the group and both collections load, which turns on
            // automatic score uploads; if any load fails, uploads stay off, so the local score
            // never overwrites the server's.
            if (downloaded)
                _hash = GetHash();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    
    /// <summary>
    /// Reads a collection as a flat list of T, with no caching.
    /// </summary>
    public async Task<List<T>> PullDataList<T>(string collection)
    {
        var jsonNode =
            await System.Text.Json.Nodes.JsonNode.ParseAsync(await Client.Collections[collection].List
                .GetAsync());
        return System.Text.Json.JsonSerializer.Deserialize<List<T>>(jsonNode);
    }

    /// <summary>
    /// Splits a JWT-style token on dots and decodes the middle base64url payload as a JSON object;
    /// returns null unless there are exactly three parts. Array values become one claim per
    /// element, so "aud": ["a","b"] yields two "aud" claims, and other values use
    /// JsonElement.ToString, which gives strings without quotes.
    /// </summary>
    public static List<System.Security.Claims.Claim> Parse(string identityToken)
    {
        var tokenParts = identityToken.Split('.');
        if (tokenParts.Length != 3)
        {
            return null;
        }

        var payload = tokenParts[1];
        var decoded = System.Buffers.Text.Base64Url.DecodeFromChars(payload.AsSpan());
        var json = System.Text.Encoding.UTF8.GetString(decoded);
        var claims = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, System.Text.Json.JsonElement>>(json);
        var tokenClaims = new List<System.Security.Claims.Claim>();
        foreach (var claim in claims)
        {
            if (claim.Value.ValueKind == System.Text.Json.JsonValueKind.Array)
            {
                foreach (var e in claim.Value.EnumerateArray())
                {
                    tokenClaims.Add(new System.Security.Claims.Claim(claim.Key, e.ToString()));
                }
            }
            else
            {
                tokenClaims.Add(new System.Security.Claims.Claim(claim.Key, claim.Value.ToString()));
            }
        }

        return tokenClaims;
    }
    
    /// <summary>
    /// Returns the first claim whose type matches exactly and case-sensitively; returns false when
    /// not signed in or when no claim matches.
    /// </summary>
    public bool TryGetClaim(string claimType, out string claimValue)
    {
        if (AuthState is not SignedIn signedIn)
        {
            claimValue = null;
            return false;
        }

        foreach (var claim in Parse(signedIn.State.IdentityToken))
        {
            if (string.Equals(claim.Type, claimType, StringComparison.Ordinal))
            {
                claimValue = claim.Value;
                return true;
            }
        }

        claimValue = null;
        return false;
    }

    /// <summary>
    /// Stores the result under the current GroupId, creating the list on first use. It also adds
    /// the result's score to GlobalScore, which makes Update post the new score on a later frame if
    /// uploads are on.
    /// </summary>
    public void AddLevelProgress(FirebaseLevelProgressModel levelProgress, Guid subSessionId)
    {
        if (!_currentUserLevelsProgress.TryGetValue(GroupId, out var list))
        {
            list = new List<FirebaseLevelProgressModel>();
            _currentUserLevelsProgress.Add(GroupId, list);
        }

        list.Add(levelProgress);
        GlobalScore += levelProgress.ScoreLevel;

        var json = System.Text.Json.JsonSerializer.Serialize(levelProgress);
        // Pushed without waiting; failures are only logged, and the local copy stays either way.
        UploadEntryAsync("gameResults", json, subSessionId);
    }
    public void AddQuizResponse(FirebaseQuizResponseModel quizResponse, Guid subSessionId)
    {
        if (!_currentUserQuizResponses.TryGetValue(GroupId, out var list))
        {
            list = new List<FirebaseQuizResponseModel>();
            _currentUserQuizResponses.Add(GroupId, list);
        }

        list.Add(quizResponse);

        var json = System.Text.Json.JsonSerializer.Serialize(quizResponse);
        UploadEntryAsync("quizResponses", json, subSessionId);
    }
    
    /// <summary>
    /// Tags each entry with this run's SessionId and the caller's sub-session ID as query
    /// parameters.
    /// </summary>
    private async Task UploadEntryAsync(string collection, string json, Guid? subSessionId = null)
    {
        try
        {
            await Client.Collections[collection].Push.PostAsync(json, r =>
            {
                r.QueryParameters.SessionId = SessionId;
                r.QueryParameters.SubSessionId = subSessionId;
            });
            Debug.Log("Upload successful");
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }
    
    /// <summary>
    /// True only when every level defined for this level and sublevel has at least one stored
    /// result that passes the filters. A defined level with no results fails at once, and
    /// ELevelCode.None always gives false.
    /// </summary>
    public bool IsLevelDone(ELevelCode level, ESubLevelCode sublevel = ESubLevelCode.None, bool atLeastHalf = false, bool atLeastRecommended = false, int minNrDaysPassed = 0, bool matchStudyCode = true)
    {
        if (level == ELevelCode.None)
            return false;

        var allProgressesById = GetAllEntriesByLevel(level, sublevel, matchStudyCode);

        var definedLevels = LevelsScoreManager.Instance.GetLevelsData(level, sublevel);

        foreach (var levelData in definedLevels)
        {
            var ret = false;
            var key = (levelData.LevelCode, levelData.SubLevelCode);
            if (!allProgressesById.ContainsKey(key))
            {
                return false;
            }
            
            var levelProgresses = allProgressesById[key];

            foreach (var levelProgress in levelProgresses)
            {
                // Whole calendar days since the result's start date: a result started yesterday
                // gives 1, and minNrDaysPassed 0 accepts results from today.
                var isPlayedAfterDays = (DateTime.Today - levelProgress.TimeStart.Date).Days >= minNrDaysPassed;
                var gotEnoughPoints = true;

                if (atLeastHalf)
                {
                    // Half of MaxScore as a float: MaxScore 7 needs 3.5, so a score of 3 fails and
                    // 4 passes.
                    gotEnoughPoints = levelProgress.ScoreLevel >= levelData.MaxScore / 2f;
                }

                if (atLeastRecommended)
                {
                    // When both flags are set, this check overwrites the half check, so only the
                    // recommended score counts.
                    gotEnoughPoints = levelProgress.ScoreLevel >= levelData.RecommendedScore;
                }

                if (gotEnoughPoints && isPlayedAfterDays)
                {
                    ret = true;
                    break;
                }
            }

            if (!ret)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Groups stored results by their parsed level and sublevel. Entries from other groups are
    /// skipped when matchStudyCode is set, and entries whose codes fail to parse are skipped.
    /// </summary>
    private Dictionary<(ELevelCode Level, ESubLevelCode SubLevel), List<FirebaseLevelProgressModel>> GetAllEntriesByLevel(ELevelCode level, ESubLevelCode sublevel = ESubLevelCode.None, bool matchStudyCode = true)
    {
        var dic = new Dictionary<(ELevelCode Level, ESubLevelCode SubLevel), List<FirebaseLevelProgressModel>>();
        
        foreach (var kv in _currentUserLevelsProgress)
        {
            var groupId = kv.Key;
            if (matchStudyCode && !object.Equals(groupId, GroupId))
                continue;
            
            foreach (var x in kv.Value)
            {
                if (Extension.TryToEnum<ELevelCode>(x.CodeLevel, out var currentLevel, out _, true) && Extension.TryToEnum<ESubLevelCode>(x.CodeSubLevel, out var currentSubLevel, out _, true))
                {
                    // A sublevel of None matches any sublevel, but Trial results are left out
                    // unless Trial is asked for explicitly.
                    if (currentLevel == level && 
                        (currentSubLevel == sublevel || sublevel == ESubLevelCode.None) &&
                        (currentSubLevel != ESubLevelCode.Trial || sublevel == ESubLevelCode.Trial))
                    {
                        var levelPair = (Level: currentLevel, SubLevel: currentSubLevel);
                        if (!dic.ContainsKey(levelPair)) dic[levelPair] = new List<FirebaseLevelProgressModel>();
                        dic[levelPair].Add(x);
                    }
                }
            }
        }

        return dic;
    }
    
    /// <summary>
    /// Unparsable codes give false, while a level with no level data counts as done.
    /// </summary>
    public bool IsHalfOfThisLevelDone(FirebaseLevelProgressModel levelProgress)
    {
        if (!Extension.TryToEnum<ELevelCode>(levelProgress.CodeLevel, out var level, out _, true))
            return false;
        if (!Extension.TryToEnum<ESubLevelCode>(levelProgress.CodeSubLevel, out var sublevel, out _, true))
            return false;

        var levelData = LevelsScoreManager.Instance.GetLevelData(level, sublevel);
        if (levelData == null)
            return true;
        
        return levelProgress.ScoreLevel >= levelData.MaxScore / 2f;
    }
    
    /// <summary>
    /// Falls back to a fixed marker text instead of null when there is no email claim.
    /// </summary>
    public string GetCurrentUserEmail()
    {
        if (TryGetClaim("email", out var email))
            return email;

        return "MISSING CLAIM";
    }

    /// <summary>
    /// Searches the current group's responses from the end, so the most recently added non-null
    /// answer for the question wins; returns an empty string when there is none.
    /// </summary>
    public string GetLatestResponseForQuizWithId(string id)
    {
        if (string.IsNullOrEmpty(id))
            return string.Empty;
        
        if (!_currentUserQuizResponses.TryGetValue(GroupId, out var currentUserQuizResponses))
            return string.Empty;

        for (var i = currentUserQuizResponses.Count - 1; i >= 0; i--)
        {
            var response = currentUserQuizResponses[i];

            if (response.QuestionId == id && response.Answer != null)
                return response.Answer;
        }

        return string.Empty;
    }
}

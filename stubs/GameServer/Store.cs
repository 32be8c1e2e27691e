// Stand-in for the data kept by the game's own HTTP server (the "UserService": scores and top
// list, shared level-editor worlds with their votes, user accounts with their weapons, maps and
// game data). That server is not rebuilt: this keeps what is posted in memory, for the life of the
// process, and every answer is computed from it. All members are thread-safe (one lock).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    internal sealed class Store
    {
        private readonly object gate = new object();

        // ---- scores (SetScore / GetTop) -------------------------------------------------------

        private sealed class ScoreEntry
        {
            public string Nick;
            public string Email;
            public long Score;
            public long Sequence; // when the best score was first reached; earlier wins a tie
        }

        private readonly Dictionary<string, ScoreEntry> scores = new Dictionary<string, ScoreEntry>();
        private long scoreSequence;

        /// <summary>
        /// Records a score. One entry per player (email, else device id, else nickname); the entry
        /// keeps the player's best score and the latest nickname.
        /// </summary>
        public void SetScore(string nick, string email, string udid, long score)
        {
            nick = (nick ?? string.Empty).Trim();
            email = (email ?? string.Empty).Trim();
            udid = (udid ?? string.Empty).Trim();
            string key = email.Length > 0 ? "e:" + email.ToLowerInvariant()
                       : udid.Length > 0 ? "u:" + udid
                       : "n:" + nick;
            lock (gate)
            {
                ScoreEntry e;
                if (!scores.TryGetValue(key, out e))
                {
                    e = new ScoreEntry { Score = score, Sequence = ++scoreSequence };
                    scores.Add(key, e);
                }
                else if (score > e.Score)
                {
                    e.Score = score;
                    e.Sequence = ++scoreSequence;
                }
                e.Nick = nick;
                e.Email = email;
            }
        }

        /// <summary>The best <paramref name="count"/> players, highest score first.</summary>
        public List<Dictionary<string, object>> GetTop(int count)
        {
            lock (gate)
            {
                return scores.Values
                    .OrderByDescending(s => s.Score).ThenBy(s => s.Sequence)
                    .Take(Math.Max(0, count))
                    .Select(s => new Dictionary<string, object> { { "Nick", s.Nick }, { "Email", s.Email }, { "Score", s.Score } })
                    .ToList();
            }
        }

        // ---- level-editor worlds --------------------------------------------------------------

        private sealed class World
        {
            public long Id;
            public string Name;
            public string Owner;
            public string UserId;
            public string Thumbnail;
            public string FileOfChanges;
            public readonly List<string> Voters = new List<string>();
        }

        private readonly Dictionary<long, World> worlds = new Dictionary<long, World>();
        private long nextWorldId = 1;

        public long AddWorld(string name, string owner, string userId, string thumbnail, string fileOfChanges)
        {
            lock (gate)
            {
                var w = new World
                {
                    Id = nextWorldId++,
                    Name = name ?? string.Empty,
                    Owner = owner ?? string.Empty,
                    UserId = userId ?? string.Empty,
                    Thumbnail = thumbnail ?? string.Empty,
                    FileOfChanges = fileOfChanges ?? string.Empty,
                };
                worlds.Add(w.Id, w);
                return w.Id;
            }
        }

        /// <summary>Null when there is no such world.</summary>
        public Dictionary<string, object> GetWorld(long id)
        {
            lock (gate)
            {
                World w;
                if (!worlds.TryGetValue(id, out w)) return null;
                return new Dictionary<string, object>
                {
                    { "Id", w.Id }, { "ID", w.Id }, { "Name", w.Name }, { "Owner", w.Owner },
                    { "NumberOfVotes", w.Voters.Count }, { "UserID", w.UserId }, { "FileOfChanges", w.FileOfChanges },
                };
            }
        }

        /// <summary>Null when there is no such world.</summary>
        public string GetThumbnail(long id)
        {
            lock (gate)
            {
                World w;
                return worlds.TryGetValue(id, out w) ? w.Thumbnail : null;
            }
        }

        /// <summary>Counts one more vote; the new number of votes, or -1 when there is no such world.</summary>
        public int Vote(long id, string userId)
        {
            lock (gate)
            {
                World w;
                if (!worlds.TryGetValue(id, out w)) return -1;
                w.Voters.Add(userId ?? string.Empty);
                return w.Voters.Count;
            }
        }

        /// <summary>
        /// One page of worlds, most votes first (then oldest first). name and owner filter by
        /// case-insensitive substring when not empty. With pagingCount a last entry holding only
        /// "PagingCount" (the number of pages) is appended.
        /// </summary>
        public List<Dictionary<string, object>> FindWorlds(int pageNum, int pageSize, string name, string owner, bool pagingCount)
        {
            name = (name ?? string.Empty).Trim();
            owner = (owner ?? string.Empty).Trim();
            lock (gate)
            {
                List<World> matches = worlds.Values
                    .Where(w => name.Length == 0 || w.Name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Where(w => owner.Length == 0 || w.Owner.IndexOf(owner, StringComparison.OrdinalIgnoreCase) >= 0)
                    .OrderByDescending(w => w.Voters.Count).ThenBy(w => w.Id)
                    .ToList();
                var page = matches
                    .Skip((pageNum - 1) * pageSize).Take(pageSize)
                    .Select(w => new Dictionary<string, object>
                    {
                        { "ID", w.Id }, { "Name", w.Name }, { "Owner", w.Owner }, { "NumberOfVotes", w.Voters.Count },
                    })
                    .ToList();
                if (pagingCount)
                {
                    int pages = (matches.Count + pageSize - 1) / pageSize;
                    page.Add(new Dictionary<string, object> { { "PagingCount", pages } });
                }
                return page;
            }
        }

        // ---- user accounts --------------------------------------------------------------------

        private sealed class User
        {
            public int UserId;
            public string Email;
            public string Password; // as sent: the client's one-way hash
        }

        private readonly Dictionary<string, User> usersByEmail = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, User> usersById = new Dictionary<int, User>();
        private int nextUserId = 1;

        /// <summary>
        /// Signs in, or creates the account when the email is new (the game has no separate
        /// registration). userId is 0 for a wrong password.
        /// </summary>
        public void SignIn(string email, string password, out int userId, out string storedEmail)
        {
            email = email.Trim();
            lock (gate)
            {
                User u;
                if (usersByEmail.TryGetValue(email, out u))
                {
                    storedEmail = u.Email;
                    userId = u.Password == password ? u.UserId : 0;
                    return;
                }
                u = new User { UserId = nextUserId++, Email = email, Password = password };
                usersByEmail.Add(email, u);
                usersById.Add(u.UserId, u);
                userId = u.UserId;
                storedEmail = u.Email;
            }
        }

        /// <summary>True when the old password matched and the new one is stored.</summary>
        public bool ChangePassword(string email, string oldPassword, string newPassword)
        {
            lock (gate)
            {
                User u;
                if (!usersByEmail.TryGetValue(email.Trim(), out u) || u.Password != oldPassword) return false;
                u.Password = newPassword;
                return true;
            }
        }

        public bool UserExists(int userId)
        {
            lock (gate) return usersById.ContainsKey(userId);
        }

        // ---- per-user game records (shapes of src/JsonObjects.cs) -----------------------------

        private readonly Dictionary<Tuple<int, int, int>, Dictionary<string, object>> weapons = new Dictionary<Tuple<int, int, int>, Dictionary<string, object>>();
        private readonly Dictionary<Tuple<int, int, int>, Dictionary<string, object>> maps = new Dictionary<Tuple<int, int, int>, Dictionary<string, object>>();
        private readonly Dictionary<Tuple<int, int>, Dictionary<string, object>> games = new Dictionary<Tuple<int, int>, Dictionary<string, object>>();
        private int nextUserWeaponId = 1;

        /// <summary>Creates or replaces the user's record of one weapon; its UserWeaponId.</summary>
        public int SetWeapon(int userId, int gameId, int weaponId, int? gunLevel, int? experience, bool? boostActive, bool? unlocked, string boostEndTime)
        {
            var key = Tuple.Create(userId, gameId, weaponId);
            lock (gate)
            {
                Dictionary<string, object> old;
                int id = weapons.TryGetValue(key, out old) ? (int)old["UserWeaponId"] : nextUserWeaponId++;
                weapons[key] = new Dictionary<string, object>
                {
                    { "UserWeaponId", id }, { "UserId", userId }, { "GameId", gameId }, { "WeaponId", weaponId },
                    { "GunLevel", gunLevel }, { "Experience", experience }, { "BoostActive", boostActive },
                    { "Unlocked", unlocked }, { "BoostEndTime", boostEndTime },
                };
                return id;
            }
        }

        public List<Dictionary<string, object>> GetWeapons(int userId, int gameId)
        {
            lock (gate)
            {
                return weapons.Where(p => p.Key.Item1 == userId && p.Key.Item2 == gameId)
                    .OrderBy(p => p.Key.Item3).Select(p => new Dictionary<string, object>(p.Value)).ToList();
            }
        }

        public void SetMap(int userId, int gameId, int mapId, string name, bool unlocked)
        {
            lock (gate)
            {
                maps[Tuple.Create(userId, gameId, mapId)] = new Dictionary<string, object>
                {
                    { "UserId", userId }, { "GameId", gameId }, { "MapId", mapId }, { "Name", name ?? string.Empty }, { "Unlocked", unlocked },
                };
            }
        }

        public List<Dictionary<string, object>> GetMaps(int userId, int gameId)
        {
            lock (gate)
            {
                return maps.Where(p => p.Key.Item1 == userId && p.Key.Item2 == gameId)
                    .OrderBy(p => p.Key.Item3).Select(p => new Dictionary<string, object>(p.Value)).ToList();
            }
        }

        public void SetGame(int userId, int gameId, int? coins, int? diamonds, string achivements)
        {
            lock (gate)
            {
                games[Tuple.Create(userId, gameId)] = new Dictionary<string, object>
                {
                    { "GameId", gameId }, { "UserId", userId }, { "Achivements", achivements }, { "Coins", coins },
                    { "Diamonds", diamonds },
                };
            }
        }
    }
}

// Plain stand-in for the maker's friend server (the CGI that keeps the players, their friend ids and leaders). It runs in
// this process and is reached only through kairo.unity.io.Http at Config.URL_FRIEND; there is no socket. It keeps the
// players it is told about plus a few from friends.tsv. A request is one tab-separated line; a player is answered as the row
// "id, name, rank, last login (Unix seconds), leader character, leader level".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using kairo.common.cfg;
using kairo.unity.io;

namespace system
{
    public static class FriendServer
    {
        private class Player
        {
            public string id_, name_;
            public int rank_, chara_, level_;
            public long login_;
            public override string ToString() { return string.Join("\t", id_, name_, rank_, login_, chara_, level_); }
        }

        private const int ONLINE_MAX = 10;
        private static readonly List<Player> players_ = new List<Player>();
        private static long nextId_ = 100000001;

        static FriendServer()
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Columns: id, name, rank, minutes since the last login, leader character, leader level.
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "friends.tsv")))
            {
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string[] c = line.Split('\t');
                players_.Add(new Player { id_ = c[0], name_ = c[1], rank_ = int.Parse(c[2]), login_ = now - long.Parse(c[3]) * 60, chara_ = int.Parse(c[4]), level_ = int.Parse(c[5]) });
                nextId_ = Math.Max(nextId_, long.Parse(c[0]) + 1);
            }
        }

        public static void Register() { Http.Register(Config.URL_FRIEND, Handle); }

        // "regist id name rank chara level": adds the player (a new id when id is empty) or updates it; answers its id.
        // "get id,id,...": the rows of the known ids. "online id": the players seen last, the asker left out.
        private static string Handle(string body)
        {
            string[] a = body.Split('\t');
            lock (players_)
            {
                if (a[0] == "regist" && a.Length == 6)
                {
                    Player p = players_.FirstOrDefault(x => x.id_ == a[1]);
                    if (p == null)
                    {
                        // A player saved in an earlier run keeps its id (this server forgets the players it was told about).
                        players_.Add(p = new Player { id_ = a[1].Length > 0 ? a[1] : nextId_.ToString() });
                        nextId_ = Math.Max(nextId_, long.Parse(p.id_) + 1);
                    }
                    p.name_ = a[2];
                    p.rank_ = int.Parse(a[3]);
                    p.chara_ = int.Parse(a[4]);
                    p.level_ = int.Parse(a[5]);
                    p.login_ = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    return p.id_;
                }
                if (a[0] == "get" && a.Length == 2)
                {
                    string[] ids = a[1].Split(',');
                    return string.Join("\n", players_.Where(p => ids.Contains(p.id_)));
                }
                if (a[0] == "online" && a.Length == 2)
                    return string.Join("\n", players_.Where(p => p.id_ != a[1]).OrderByDescending(p => p.login_).Take(ONLINE_MAX));
            }
            throw new InvalidOperationException("不正なリクエストです: " + a[0]);
        }
    }
}

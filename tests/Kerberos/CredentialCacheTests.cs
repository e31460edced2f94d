/*
 * Checks that the credential cache finds entries by user, domain and target only while they are
 * unexpired, and that purging keeps only entries that are both unexpired and in use. A lifetime of
 * -1 makes an entry already expired and 3600 keeps it valid. Count reads the private "entries"
 * list by reflection, since the cache shows no count.
 */
using System.Collections;
using System.Reflection;
using KerberosSupport;
using Xunit;

namespace Tests.Kerberos
{
    public class CredentialCacheTests
    {
        // No credential handle: freeing one would call into secur32.dll.
        static CredentialEntry Entry(string user, string domain, string target, int lifetime)
        {
            return new CredentialEntry(CredentialEntry.BuildKey(user, domain, target), null, lifetime);
        }

        static int Count(CredentialCache cache)
        {
            // This depends on the private field keeping the name "entries" and the type ArrayList.
            return ((ArrayList)typeof(CredentialCache).GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cache)).Count;
        }

        [Fact]
        public void FindEntryMatchesUserDomainAndTargetWhileValid()
        {
            var cache = new CredentialCache();
            // An expired duplicate of the same key is added first. FindEntry must pass over it and
            // return the valid one.
            cache.AddEntry(Entry("alice", "CORP", "HTTP/web", -1));
            CredentialEntry valid = cache.AddEntry(Entry("alice", "CORP", "HTTP/web", 3600));
            cache.AddEntry(Entry("bob", "CORP", "HTTP/old", -1));

            Assert.Same(valid, cache.FindEntry("alice", "CORP", "HTTP/web"));
            Assert.Null(cache.FindEntry("alice", "CORP", "HTTP/other"));
            Assert.Null(cache.FindEntry("alice", "OTHER", "HTTP/web"));
            Assert.Null(cache.FindEntry("carol", "CORP", "HTTP/web"));
            // This user's only entry has expired, so nothing is found.
            Assert.Null(cache.FindEntry("bob", "CORP", "HTTP/old"));
        }

        [Fact]
        public void PurgeKeepsOnlyValidEntriesInUse()
        {
            var cache = new CredentialCache();
            CredentialEntry expired = cache.AddEntry(Entry("a", "D", "T1", -1));
            CredentialEntry unused = cache.AddEntry(Entry("a", "D", "T2", 3600));
            CredentialEntry held = cache.AddEntry(Entry("a", "D", "T3", 3600));
            // Holding a reference does not save an expired entry: after the purge, only the held
            // valid entry remains.
            expired.AddRef();
            // AddRef returns the new count: 1, then 2.
            Assert.Equal(1, held.AddRef());
            Assert.Equal(2, held.AddRef());

            cache.PurgeExpired();
            Assert.Equal(1, Count(cache));
            Assert.Null(cache.FindEntry("a", "D", "T2"));
            Assert.Same(held, cache.FindEntry("a", "D", "T3"));

            // One release leaves the count at 1, so the entry is still in use and survives the
            // purge.
            held.Release();
            cache.PurgeExpired();
            Assert.True(held.IsInUse());
            Assert.Equal(1, Count(cache));

            held.Release();
            Assert.False(held.IsInUse());
            // With the count back to 0, the entry is no longer in use and is purged.
            cache.PurgeExpired();
            Assert.Equal(0, Count(cache));
        }
    }
}

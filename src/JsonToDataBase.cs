/*
 * Deserializes a JSON array into entities and inserts them all through an Entity Framework
 * DbContext with one SaveChangesAsync call. The two-parameter variant first looks up, for each
 * item, a TForeign row whose Code equals the item's ForeignId, and throws before adding anything
 * if any lookup fails. The one-parameter variant inserts without checks. A null or empty array
 * returns without touching the context.
 */
using Microsoft.EntityFrameworkCore;
using System.Text.Json;

namespace Talmelix.MedDra.Tools
{
    public class JsonToDataBase<T, TForeign>
        where T : class, IMedDra
        where TForeign : class, IMedDra
    {
        #region Fields
        private DbContext _context;
        private DbSet<TForeign> ForeignItems;
        #endregion Fields

        #region Constructors
        public JsonToDataBase(DbContext context)
        {
            _context = context;
            ForeignItems = _context.Set<TForeign>();
        }
        #endregion Constructors

        #region Methods
        public async Task AddToDataBaseList(string json)
        {
            List<T>? values = JsonSerializer.Deserialize<List<T>>(json);
            if (values == null || values.Count == 0)
            {
                return;
            }
            try
            {
                // T is checked at run time rather than by a generic constraint, so a T without
                // IMeddraHasParent fails here before any query or insert.
                if (!typeof(IMeddraHasParent).IsAssignableFrom(typeof(T)))
                {
                    throw new Exception($"Type {typeof(T)} must implement interface {nameof(IMeddraHasParent)}");
                }

                foreach (T value in values)
                {
                    IMeddraHasParent? mh = value as IMeddraHasParent;
                    // Each item runs its own query, and matching is on TForeign.Code, not its key:
                    // for example, ForeignId 10 needs a parent row whose Code is 10.
                    TForeign? parentInDb = await ForeignItems.FirstOrDefaultAsync(x => x.Code == mh.ForeignId);

                    if (parentInDb is null)
                    {
                        throw new Exception($"Entity with a key {value.Code} didn't have a parent with a key {mh.ForeignId}");
                    }
                }

                // Reached only after every item found a parent, so one item without a parent means
                // this call adds nothing.
                _context.AddRange(values);
                await _context.SaveChangesAsync();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Methods
    }



    public class JsonToDataBase<T>
        where T : class, IMedDra
    {
        #region Fields
        private DbContext _context;
        #endregion Fields

        #region Constructors
        public JsonToDataBase(DbContext context)
        {
            _context = context;
        }
        #endregion Constructors

        #region Methods
        public async Task AddToDataBaseList(string json)
        {
            List<T>? values = JsonSerializer.Deserialize<List<T>>(json);
            if (values == null || values.Count == 0)
            {
                return;
            }
            try
            {
                _context.AddRange(values);
                await _context.SaveChangesAsync();
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion Methods
    }
}

/*
 * Loads two XML lists from the fascicle serializer context when constructed, timetable entries and
 * locality names, and answers every later query from these in-memory lists without reloading.
 * Table entries are kept sorted by table number in natural order and then by direction, and all
 * results follow that order. Lookups work by table-number prefix or by localities, where each
 * locality given narrows the result of the previous one. Locality suggestions are case-insensitive
 * substring matches, listed with names that begin with the keyword first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Velberel.TrainTable.Data.Serialization;
using Velberel.TrainTable.Data.Serialization.DataRecordStructure;
using Velberel.TrainTable.Data.Serialization.Infos;
using Velberel.Utils.Serialization;
using ReportFramework.Utils;

namespace Velberel.TrainTable.Model.Finder
{
    public class TableFinder
    {
        /// <summary>
        /// Supplies the serialized streams; it is only used during construction.
        /// </summary>
        private FascicleSerializerContext _context = null;

        /// <summary>
        /// Table entries sorted once in LoadTableList; FindAll hands out this same list instance.
        /// </summary>
        private List<TableFinderInfo> _tableFinderInfoList = null;

        /// <summary>
        /// Known locality names, used to decide how a typed locality is matched and to build
        /// suggestions.
        /// </summary>
        private List<LocalityInfo> _localityList = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableFinder" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public TableFinder(FascicleSerializerContext context)
        {
            // The context must be stored before the two loads, because both read their streams
            // from it.
            _context = context;
            LoadTableList();
            LoadLocalityList();
        }

        /// <summary>
        /// Loads the locality list.
        /// </summary>
        private void LoadLocalityList()
        {
            MemoryStream mstream = _context.GetStreamForDeserialize("localityTable.xml");
            _localityList = SerializationHelper.XMLDeSerialize<List<LocalityInfo>>(mstream);
        }        
        
        /// <summary>
        /// Loads the table list.
        /// </summary>
        private void LoadTableList()
        {
            MemoryStream mstream = _context.GetStreamForDeserialize("tableFinder.xml");
            _tableFinderInfoList = SerializationHelper.XMLDeSerialize<List<TableFinderInfo>>(mstream);
            // The natural comparer puts table number "2" before "10", where plain string order
            // would put "10" first; entries with the same number are then ordered by direction.
            _tableFinderInfoList = _tableFinderInfoList.OrderBy(item => item.TableNumber, new NaturalSortComparer<string>()).ThenBy(x => x.TableDirection).ToList();
        }        
        
        /// <summary>
        /// Searches the locality.
        /// </summary>
        /// <param name="tableFinderSource">The table finder source.</param>
        /// <param name="localities">The localities.</param>
        /// <returns></returns>
        private List<TableFinderInfo> SearchLocality(List<TableFinderInfo> tableFinderSource, params string[] localities)
        {
            // Lower-cased up front because the substring fallback below compares against
            // lower-cased locality names.
            localities = localities.Select(x => x.ToLower()).ToArray();

            List<TableFinderInfo> tableFinderInfoList = new List<TableFinderInfo>();

            foreach (TableFinderInfo tableFinderInfo in tableFinderSource)
            {
                string[] listSource = tableFinderInfo.Localities;
                // First pass: an entry matches if any of its localities equals one of the search
                // terms, ignoring case.
                var result = listSource.Where(x => localities.Select(l => l.ToLower()).Contains(x.ToLower()));
                if (result.Count() > 0)
                {
                    tableFinderInfoList.Add(tableFinderInfo);
                }
                else
                {
                    string[] fromList = tableFinderInfo.Localities;
                    // Second pass: substring match, so the term "ver" also keeps an entry listing
                    // "Verona". An entry is kept if any term matches any of its localities.
                    result = fromList.Where(x => localities.Where(l => x.ToLower().Contains(l)).Count() > 0);
                    if (result.Count() > 0)
                    {
                        tableFinderInfoList.Add(tableFinderInfo);
                    }
                    
                }
            }

            return tableFinderInfoList;
        }

        /// <summary>
        /// Searches the table number.
        /// </summary>
        /// <param name="tableNumber">The table number.</param>
        /// <returns></returns>
        private IQueryable<TableFinderInfo> SearchTableNumber(string tableNumber)
        {
            // The trailing underscore makes "12" match keys that begin with "12_" and not "120_";
            // only when nothing matches is the plain prefix tried.
            string parameter = tableNumber.ToLower() + "_";
            // The query is deferred, so Count runs the filter here and the caller's enumeration
            // runs it again.
            var entities = _tableFinderInfoList.AsQueryable().Where(p => p.TableNumberAndDirection.ToLower().StartsWith(parameter));
            if (entities.Count() == 0)
            {
                parameter = tableNumber.ToLower();
                entities = _tableFinderInfoList.AsQueryable().Where(p => p.TableNumberAndDirection.ToLower().StartsWith(parameter));
            }

            return entities;
        }

        /// <summary>
        /// Finds all.
        /// </summary>
        /// <returns></returns>
        public List<TableFinderInfo> FindAll()
        {
            return _tableFinderInfoList;
        }

        /// <summary>
        /// Finds the by localities.
        /// </summary>
        /// <param name="localities">The localities.</param>
        /// <returns></returns>
        public List<TableFinderInfo> FindByLocalities(params string[] localities)
        {
            // Starts from the full list, and each non-empty locality filters the previous result,
            // so all localities must match. With no non-empty input the full list itself is
            // returned.
            List<TableFinderInfo> tableFinderSource = _tableFinderInfoList;
            List<string> localityList;
            foreach (string locality in localities.Where(x => x.Length > 0))
            {
                localityList = new List<string>();
                var results = _localityList.Where(p => p.Name.ToLower().Contains(locality.ToLower()));
                // Input that is part of a known locality name is searched as one term; otherwise
                // it is split on spaces and an entry matching any single word is kept.
                if (results.Count() > 0)
                {
                    localityList.Add(locality);
                }
                else 
                {
                    string[] localityArr = locality.Split(new [] {' '}, StringSplitOptions.RemoveEmptyEntries);
                    localityList.AddRange(localityArr);
                }

                // Drops terms that are blank after trimming before the search.
                tableFinderSource = SearchLocality(tableFinderSource, localityList.Where(x => !string.IsNullOrEmpty(x.Trim())).ToArray());
            }

            return tableFinderSource;
        }

        /// <summary>
        /// Finds the by table number.
        /// </summary>
        /// <param name="tableNumber">The table number.</param>
        /// <returns></returns>
        public List<TableFinderInfo> FindByTableNumber(string tableNumber)
        {
            IQueryable<TableFinderInfo> entities = SearchTableNumber(tableNumber);

            return entities.ToList();
        }

        /// <summary>
        /// Finds the by table number.
        /// </summary>
        /// <param name="tableNumber">The table number.</param>
        /// <param name="tableDirection">The table direction.</param>
        /// <returns></returns>
        public TableFinderInfo FindByTableNumber(string tableNumber, string tableDirection)
        {
            IQueryable<TableFinderInfo> entities = SearchTableNumber(tableNumber);
            // Direction is compared case-insensitively among the number matches; returns null if
            // none matches.
            return entities.Where(x => x.TableDirection.ToLower().Equals(tableDirection.ToLower())).FirstOrDefault();
        }

        /// <summary>
        /// Suggests the localities.
        /// </summary>
        /// <param name="locality">The locality.</param>
        /// <returns></returns>
        public List<string> SuggestLocalities(string locality)
        {
            string keyword = locality.ToLower();
            var problems = _localityList.Where(p => p.Name.ToLower().Contains(keyword));
            var startList = problems.Where(p => p.Name.ToLower().StartsWith(keyword)).OrderBy(p => p.Name);
            // Removes the entries already in the starts-with list, so each name is listed once,
            // after all prefix matches.
            var others = problems.Except(startList).OrderBy(p => p.Name);

            return startList.Concat(others).Select(p => p.Name).ToList();
        }

        /// <summary>
        /// Suggests the localities.
        /// </summary>
        /// <param name="words">The words.</param>
        /// <returns></returns>
        public List<string> SuggestLocalities(List<string> words)
        {
            List<string> localities = new List<string>();
            foreach (string word in words)
            {
                localities.AddRange(SuggestLocalities(word));
            }

            // Duplicates from overlapping words are removed; the first occurrence keeps its
            // position.
            return localities.Distinct().ToList();
        }

        /// <summary>
        /// Suggests the localities.
        /// </summary>
        /// <returns></returns>
        public List<string> SuggestLocalities()
        {
            // Every known locality name, in alphabetical order.
            return _localityList.OrderBy(x => x.Name).Select(x => x.Name).ToList();
        }

        public bool ExistlLocalityName(string locality)
        {
            // Exact name match, ignoring case.
            return _localityList.Exists(p => p.Name.ToLower().Equals(locality.ToLower()));
        }

        public bool ExistLocalityNamePart(string locality)
        {
            List<string> localities = SuggestLocalities(locality);

            // True only when the keyword matches more than one name; a single match returns false.
            return localities.Count > 1;
        }
    }
}

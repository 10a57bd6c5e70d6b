/*
 * Indexes a timetable's trains by the page they are rendered on, and answers lookups by train
 * number and by time at a locality. The constructor takes the train and locality lists from the
 * table. It then walks the renderer's pages in order and gives each page the next run of trains,
 * so the mapping is built once and every search reads it afterwards. Repeated train numbers get
 * suffixed keys, and time searches find a train's entry by object reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FascicleRenderer.Infos;
using ReportFramework.Utils;
using Velberel.Utils.Sort;

namespace Velberel.TrainTable.Model.Finder
{
    public class TrainTableFinder
    {
        private TableRendererInfo _rendererInfo = null;
        private List<TrenoQuadro> _trains = null;
        private List<TrenoLocalita> _localities = null;
        /// <summary>
        /// Keyed by train number, or by a suffixed key for a repeat; each value pairs the
        /// zero-based page index with the train.
        /// </summary>
        private Dictionary<string, KeyValuePair<int, TrenoQuadro>> trainPageMapping = null;

        #region Constructors
        
        public TrainTableFinder(TableRendererInfo info, Quadro table)
        {
            _rendererInfo = info;
            _trains = table.TrainTables;
            _localities = table.Localities;

            CreateMapping();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Takes count trains starting at startIndex. The range must lie inside list, so the pages'
        /// column counts must not add up to more than the number of trains.
        /// </summary>
        private List<TrenoQuadro> Copy(List<TrenoQuadro> list, int startIndex, int count)
        {
            List<TrenoQuadro> items = new List<TrenoQuadro>(count);

            for (int i = 0, j = startIndex; i < count; i++, j++)
            {
                items.Add(list[j]);
            }

            return items;
        }

        private void CreateMapping()
        {
            Dictionary<string, int> trainFreQ = new Dictionary<string, int>();
            this.trainPageMapping = new Dictionary<string, KeyValuePair<int, TrenoQuadro>>();

            for (int i = 0, j = 0; i < _rendererInfo.Pages; i++)
            {
                PageRendererInfo info = _rendererInfo.PageInfo[i];
                List<TrenoQuadro> trains = this.Copy(_trains, j, info.TrainColumnWidth.Length);

                foreach (var train in trains)
                {
                    // Counting the entries whose train has this number tells whether it was seen
                    // before, which keeps trainFreQ.Add from meeting an existing key.
                    var res = trainPageMapping.Count(x => x.Value.Value.NumTrain == train.NumTrain);
                    if (res == 0)
                    {
                        trainFreQ.Add(train.NumTrain, 0);
                    }
                    else
                    {
                        trainFreQ[train.NumTrain]++;
                    }

                    if (trainFreQ[train.NumTrain] == 0)
                    {
                        this.trainPageMapping.Add(train.NumTrain, new KeyValuePair<int, TrenoQuadro>(i, train));
                    }
                    else
                    {
                        // Repeats are numbered from two: the third occurrence of train 123 has
                        // frequency 2 and becomes "123 corsa 3".
                        var newKey = string.Format("{0} corsa {1}", train.NumTrain, trainFreQ[train.NumTrain] + 1);
                        this.trainPageMapping.Add(newKey, new KeyValuePair<int, TrenoQuadro>(i, train));
                    }
                }
                j += info.TrainColumnWidth.Length;
            }
            // Rebuilds the dictionary from the entries sorted by train number, so repeats sit next
            // to their first occurrence.
            this.trainPageMapping = this.trainPageMapping
                                        .OrderBy(x => x.Value.Value.NumTrain, new NumberStringSortComparer<string>())
                                        .ToDictionary(x => x.Key, x => x.Value);
        }

        #endregion

        #region Public Methods

        public List<string> GetTrainList()
        {
            return this.trainPageMapping.Select(x => x.Key).ToList();
        }

        public List<string> GetLocalityList()
        {
            // Names are sorted in natural order and duplicates are dropped.
            return this._localities.Select(x => x.Name).OrderBy(x => x, new NaturalSortComparer<string>()).Distinct().ToList();
        }

        public KeyValuePair<int, TrenoQuadro>? SearchTrain(string key)
        {
            // Returns the page and train for an exact key, or null when the key is unknown.
            if (this.trainPageMapping.Count(x => x.Key == key) > 0)
            {
                return this.trainPageMapping.Where(x => x.Key == key).First().Value;
            }

            return null;
        }

        public KeyValuePair<int, KeyValuePair<int, TrenoQuadro>>? SearchTrainTime(string locality, string trainTime, out bool nextDay)
        {
            int locIndex = 0;
            var bestTime = "23.59";
            Orario t1 = null;
            var tx = new KeyValuePair<int, TrenoQuadro>();
            var t2 = new KeyValuePair<int, TrenoQuadro>();

            nextDay = false;

            // Matches the name case-insensitively and skips localities that carry an ApSymbol
            // symbol; the locality's position indexes each train's TrainTimes.
            var loc = _localities.Where(x => x.Name.ToLower() == locality.ToLower() && (x.ApSymbol == null || x.ApSymbol.Symbol == null)).FirstOrDefault();
            if (loc != null)
            {
                locIndex = _localities.IndexOf(loc);
            }
            else
            {
                return null;
            }

            foreach (var train in this._trains)
            {
                Orario t = train.TrainTimes[locIndex];
                if (t.IsValidTime())
                {
                    var comparer = new NaturalSortComparer<string>();

                    // Colons in the request become dots to match the stored format. t1 keeps the
                    // earliest time at or after the request: for example, 08:30 against 06.40,
                    // 08.15 and 09.05 picks 09.05.
                    if (comparer.Compare(t.Value, trainTime.Replace(':', '.')) >= 0)
                    {
                        if (t1 == null || comparer.Compare(t.Value, t1.Value.Replace(':', '.')) < 0)
                        {
                            t2 = trainPageMapping.Where(x => object.ReferenceEquals(x.Value.Value, train)).First().Value;
                            t1 = t;
                        }
                    }

                    // Also tracks the earliest valid time of the day as the fallback, starting
                    // from a bound of 23.59.
                    if (comparer.Compare(t.Value, bestTime) < 0)
                    {
                        bestTime = t.Value;
                        tx = trainPageMapping.Where(x => object.ReferenceEquals(x.Value.Value, train)).First().Value;
                    }
                }
            }

            // If nothing is at or after the request (23:00 in the example above), the earliest
            // train, at 06.40, is returned with nextDay set. If no train has a valid time here,
            // the default pair is returned.
            if (t1 == null)
            {
                t2 = tx;
                nextDay = true;
            }

            // The first element is the locality's index; the inner pair is the page and train
            // found.
            return new KeyValuePair<int, KeyValuePair<int, TrenoQuadro>>(locIndex, t2);
        }

        #endregion
    }
}

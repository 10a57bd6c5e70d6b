/*
 * Moves data between gateway query results and model entities. Each Fill method lets an
 * EntityMapper populate an entity from the current record, and can then populate graphic
 * parameters, either fetched per entity by its PUUID and graphic version or taken from one shared
 * parameter result. GetParameters goes the other way: it reflects over properties tagged with
 * GraphicParameter and asks each MappingParameterProperty attribute for key/value pairs. The
 * per-train and per-time helpers filter a flat record list by foreign key and then reuse FillList
 * and FillParams, so child rows are loaded once and distributed in memory.
 */
namespace Velberel.TrainTable.Model.Mapper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;

    using Velberel.Data;
    using Velberel.TrainTable.Data;
    using Velberel.TrainTable.Model.Activators;
    using Velberel.TrainTable.Model.Attributes;
    using Velberel.Utils.Fonts;

    /// <summary>
    /// Generic Helper for a ttable model entities
    /// It provides some methods for working with entities and gateway helps
    /// </summary>
    public class EntityHelper
    {
        private static Font font = FontManager.Instance.GetFont("Arial", (float)5.4, FontStyle.Regular);

        #region Only One Entity

        /// <summary>
        /// Fill a specialized entity from a result, fill the parameters of it too, getting the parameters from database
        /// </summary>
        /// <param name="result">result of a typed query</param>
        /// <param name="entity">entity to refresh</param>
        /// <param name="dam">data access manager to use for getting parameters</param>
        /// <param name="graphicVersion">version of the book</param>
        public static void FillSingleEntity(GatewayResult result, Velberel.Data.DataAccessManager dam, Entity entity, decimal graphicVersion)
        {
            // This overload does not call MoveNext, so the result must already be positioned on a
            // record.
            ParametersGateway gw = new ParametersGateway(dam);
            // The PUUID column of the current record keys the parameter lookup, which costs one
            // extra query per call.
            GatewayResult parameters = gw.GetParameters(result.GetData("PUUID"), graphicVersion);
                
            // The mapper works on the caller's instance. RefreshObjectInternal relies on that
            // instance being filled in place, since this method returns nothing.
            EntityMapper mapper = new EntityMapper(entity);
            mapper.PopolateEntity(result.Current);
            mapper.PopolateEntityParams(parameters);
            entity = (Entity)mapper.GetEntity();
        }

        /// <summary>
        /// Fill a specialized entity from a result, fill the parameters of it too, getting the parameters from database
        /// </summary>
        /// <typeparam name="T">type of entity to create</typeparam>
        /// <param name="result">result of a typed query</param>
        /// <param name="dam">data access manager to use for getting parameters</param>
        /// <param name="graphicVersion">version of the book</param>
        public static T FillSingleEntity<T>(GatewayResult result, Velberel.Data.DataAccessManager dam, decimal graphicVersion)
        {
            ParametersGateway gw = new ParametersGateway(dam);
            GatewayResult parameters = gw.GetParameters(result.GetData("PUUID"), graphicVersion);

            // Builds a new instance of T from the type rather than filling an existing object.
            EntityMapper mapper = new EntityMapper(typeof(T));
            mapper.PopolateEntity(result.Current);
            mapper.PopolateEntityParams(parameters);
            return (T)mapper.GetEntity();
        }


        /// <summary>
        /// fill a specialized entity from a result getting parameters from a parameter sample
        /// </summary>
        /// <typeparam name="T">type of entity to create</typeparam>
        /// <param name="result">result of a typed query</param>
        /// <param name="parameters">result of a typed params query</param>
        public static T FillSingleEntity<T>(GatewayResult result, GatewayResult parameters)
        {
            // The result is advanced here and its return value is not checked, so the caller must
            // pass a result with at least one record. Only the first record is used.
            result.MoveNext();

            EntityMapper mapper = new EntityMapper(typeof(T));
            mapper.PopolateEntity(result.Current);
            // The whole parameter result is offered to the mapper unfiltered.
            mapper.PopolateEntityParams(parameters);
            return (T)mapper.GetEntity();
        }

        /// <summary>
        /// fill a specialized entity from the current record of a result, no parameters are loaded
        /// </summary>
        /// <typeparam name="T">type of entity to create</typeparam>
        /// <param name="result">result of a typed query</param>
        public static T FillSingleEntityWithoutParams<T>(GatewayResult result)
        {
            // Reads the current record without advancing, so the caller positions the result
            // first.
            EntityMapper mapper = new EntityMapper(typeof(T));
            mapper.PopolateEntity(result.Current);
            return (T)mapper.GetEntity();
        }

        #endregion

        #region Collection of Entities

        /// <summary>
        /// Fill a list of specialized entities from a result, no parameters are loaded 
        /// </summary>
        /// <typeparam name="T">type of entity</typeparam>
        /// <param name="entityList">empty list of items to fill. It is sedant to the caller of the method to create the specialized empty list</param>
        /// <param name="result">result of a typed query</param>
        public static void FillList<T>(IList entityList, GatewayResult result)
        {           
            // Consumes the result from its current position to the end, so the same result cannot
            // be reused afterwards. An empty result leaves the list unchanged, and existing items
            // are kept.
            while (result.MoveNext())
            {                   
                // A new mapper is created per record, so each row yields a distinct object.
                EntityMapper mapper = new EntityMapper(typeof(T));
                mapper.PopolateEntity(result.Current);
                T entity = (T)mapper.GetEntity();
                entityList.Add(entity);
            }
        }

        /// <summary>
        /// Collects the value of one column per record, cast to T. For example, with T = string and
        /// a NAME column holding "A", null and "B", the list receives "A" and "B".
        /// </summary>
        public static void FillList<T>(IList entityList, GatewayResult result, string columnName)
        {
            while (result.MoveNext())
            {
                EntityMapper mapper = new EntityMapper(typeof(T));
                T entity = (T)mapper.GetEntity();
                // The cast through object throws InvalidCastException when the stored value is not
                // a T.
                entity = (T)(object)result.GetData(columnName);
                // Null column values are dropped, so the list can end up shorter than the record
                // count.
                if (entity != null)
                {
                    entityList.Add(entity);
                }
            }
        }

        /// <summary>
        /// Fill a list of specialized entities from a result, fill the parameters too, getting them from database
        /// </summary>
        /// <typeparam name="T">type of entity</typeparam>
        /// <param name="entityList">empty list of items to fill. It is sedant to the caller of the method to create the specialized empty list</param>
        /// <param name="result">result of a typed query</param>
        /// <param name="dam">data access manager to use for getting parameters</param>
        /// <param name="graphicVersion">version of the book</param>
        public static void FillListAndParams<T>(IList entityList, GatewayResult result, Velberel.Data.DataAccessManager dam, decimal graphicVersion)
        {            
            while (result.MoveNext())
            {
                // Each record triggers its own parameter query. For example, 50 rows cost 50
                // parameter queries on the same data access manager.
                ParametersGateway gw = new ParametersGateway(dam);
                GatewayResult parameters = gw.GetParameters(result.GetData("PUUID"), graphicVersion);
                
                EntityMapper mapper = new EntityMapper(typeof(T));
                mapper.PopolateEntity(result.Current);
                mapper.PopolateEntityParams(parameters);
                T entity = (T)mapper.GetEntity();
                entityList.Add(entity);
            }
        }

        #endregion

       

        /// <summary>
        /// Fills the parameters of an entity using a parameter sample
        /// </summary>
        /// <param name="entity">entity to complete of parameters</param>
        /// <param name="parameters">typed result of parameter query</param>
        public static void FillParams( Entity entity, GatewayResult parameters )
        {
            // The entity passed in is the one that receives the parameters.
            EntityMapper mapper = new EntityMapper( entity );
            mapper.PopolateEntityParams( parameters );
            entity = ( Entity ) mapper.GetEntity();
        }		
		
        /// <summary>
        /// Fills the parameters of a collection of specialized entities using a parameter sample
        /// </summary>
        /// <param name="entities">entities to complete of parameters</param>
        /// <param name="parameters">typed result of parameter query</param>
        public static void FillParams( IList entities, GatewayResult parameters )
        {
            // Each slot is written back with the mapper's entity, so the list keeps its count and
            // order.
            for( int i = 0; i < entities.Count; i++ )
            {
                EntityMapper mapper = new EntityMapper( entities[ i ] );			
                // The same parameter result is offered to every entity in the list.
                mapper.PopolateEntityParams( parameters );
                entities[ i ] = mapper.GetEntity();
            }
        }

        /// <summary>
        /// Get a list of paramenters (a parameters sample) from a specialized entity
        /// </summary>
        /// <param name="entity">entity to get parameters of</param>
        public static List<Parameter> GetParameters( Entity entity )
        {			
            List<Parameter> retValue = new List<Parameter>();
            Type entityType = entity.GetType();

            // for each property of the entity
            foreach( PropertyInfo property in entityType.GetProperties() )
            {
                // for each attribute of the property 
                object[] attrs = property.GetCustomAttributes( typeof( GraphicParameter ), true );
                
                // Only properties tagged with GraphicParameter take part. Because AllowMultiple is
                // false there is at most one tag, so attrs[0] is that tag.
                if( attrs.Length > 0 )
                {
                    GraphicParameter at = ( GraphicParameter ) attrs[0];

                    // for each property attributes
                    object[] parprop = property.GetCustomAttributes( true );
                    // Every MappingParameterProperty on the property contributes, so one property
                    // can produce several keys.
                    for( int i = 0; i < parprop.Length; i ++ )
                    {
                        // if it's a mapping parameter property
                        if( parprop[ i ] is MappingParameterProperty )
                        {
                            // process the results...
                            MappingParameterProperty mpp = ( MappingParameterProperty ) parprop[ i ];
						
                            // for each resulting parameter
                            Dictionary<string,object> results = mpp.GetParameters( entity, property );
                            foreach(string key in results.Keys)
                            {
                                // Keys are deduplicated across the whole entity, and the first
                                // property met in GetProperties order wins. If two properties both
                                // yield "Color", only the first is kept, with its own family.
                                if ( retValue.Where( x => x.Key == key).Count() == 0 )
                                {
                                    // The family comes from the property's GraphicParameter tag,
                                    // not from the key.
                                    retValue.Add( new Parameter( key, results[key], at.Family ) );
                                }										
                            }
                        }
                    }
                }
            }
            return retValue;			
        }

        /// <summary>
        /// Get a list of paramenters (a parameters sample) from a specialized entity filtering them by a given family
        /// </summary>
        /// <param name="entity">entity to get parameters of</param>
        public static List<Parameter> GetParameters( Entity entity, string family )
        {			
			// Same walk as the overload above, restricted to properties whose tag names the given
			// family.
			List<Parameter> retValue = new List<Parameter>();
			Type entityType = entity.GetType();

			// for each property of the entity
			foreach( PropertyInfo property in entityType.GetProperties() )
			{
				// for each attribute of the property 
				object[] attrs = property.GetCustomAttributes( typeof( GraphicParameter ), true );

				if( attrs.Length > 0 )
				{
					GraphicParameter at = ( GraphicParameter ) attrs[0];
					// The comparison is ordinal and case-sensitive, so "default" does not match
					// DEFAULT_FAMILY.
					if( at.Family == family )
					{
						// for each property attributes
						object[]  parprop = property.GetCustomAttributes( true );

						for( int i = 0; i < parprop.Length; i ++ )
						{
							// if it's a mapping parameter property
							if( parprop[ i ] is MappingParameterProperty )
							{
								// process the results...
								MappingParameterProperty mpp = ( MappingParameterProperty ) parprop[ i ];
						
								// for each resulting parameter
								Dictionary<string, object> results = mpp.GetParameters( entity, property );
                                foreach (string key in results.Keys)
								{
                                    // Deduplication here covers only keys inside the requested
                                    // family.
                                    if (retValue.Where(x => x.Key == key).Count() == 0)
									{
                                        retValue.Add(new Parameter(key, results[key], at.Family));
									}										
								}
							}
						}
					}
				}
			}
			return retValue;			
        }

        /// <summary>
        /// Builds Orario objects straight from the records without a mapper, setting only Id and
        /// Value. The array has the same length and order as the records.
        /// </summary>
        public static Orario[] FillTimesVeryBad(List<DataRecord> records)
        {
            Orario[] times = new Orario[records.Count];

            for (int i=0; i< records.Count; i++)
            {
                DataRecord r = records[i];
                Orario time = (Orario)ObjectActivator.CreateInstance(typeof(Orario));
                time.Id = r.GetField<decimal>("IDTRAINTIME");
                time.Value = r.GetField<string>("TIMEVALUE");
                times[i] = time;
            }
            return times; 
        }

        public static void FillTrainTimesOfTrain(List<DataRecord> records, TrenoQuadro train)
        {            
            // Keeps the rows whose IDTRAINTABLE equals train.Id and sorts them by INCREMENTAL.
            // With rows for trains 7 and 9 and a train Id of 7, only train 7's rows come back, in
            // INCREMENTAL order. The cast to decimal requires the field to hold a boxed decimal.
            List<DataRecord> recordFixed = records.Where(p => (decimal)p["IDTRAINTABLE"] == train.Id).OrderBy(p => p["INCREMENTAL"]).ToList();
            // Wrapping the copy in a new GatewayResult lets FillList start from the first record.
            GatewayResult result = new GatewayResult(new List<DataRecord>(recordFixed));
            // Appends to train.TrainTimes without loading parameters, so calling this twice
            // duplicates the times.
            FillList<Orario>(train.TrainTimes, result);
        }

        public static void FillNotesOfTrainTime(List<DataRecord> records, Orario time, GatewayResult parameters)
        {
            // Rows keep their source order, unlike the train times, which are sorted.
            var recordFixed = records.Where(p => (decimal)p["IDTRAINTIME"] == time.Id);
            GatewayResult result = new GatewayResult(new List<DataRecord>(recordFixed));
            FillList<Note>(time.Notes, result);
            // Parameters are applied after the notes are added, using the shared parameter result.
            FillParams(time.Notes, parameters);
        }

        public static void FillSymbolsOfTrainTime(List<DataRecord> records, Orario time, GatewayResult parameters)
        {
            var recordFixed = records.Where(p => (decimal)p["IDTRAINTIME"] == time.Id);
            GatewayResult result = new GatewayResult(new List<DataRecord>(recordFixed));
            FillList<Simbolo>(time.Symbols, result);
            FillParams(time.Symbols, parameters);
        }

        public static void FillNotesOfTrain(List<DataRecord> records, TrenoQuadro train, GatewayResult parameters)
        {
            var recordFixed = records.Where(p => (decimal)p["IDTRAINTABLE"] == train.Id);
            GatewayResult result = new GatewayResult(new List<DataRecord>(recordFixed));
            FillList<Note>(train.Notes, result);
            FillParams(train.Notes, parameters);
        }

        public static void FillSymbolsOfTrain(List<DataRecord> records, TrenoQuadro train, GatewayResult parameters)
        {
            var recordFixed = records.Where(p => (decimal)p["IDTRAINTABLE"] == train.Id);
            GatewayResult result = new GatewayResult(new List<DataRecord>(recordFixed));
            // The train's symbols go into train.Services.
            FillList<Simbolo>(train.Services, result);
            FillParams(train.Services, parameters);
        }
    }
}

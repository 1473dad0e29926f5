/*
 * Carries an organogram search request: the query text, an optional parent id and whether the
 * result is a tree.
 */
using System;

namespace DomainServices.Contracts.Mission.Organogram
{
    public class SearchOrganogramInputContract
    {
        public SearchOrganogramInputContract(Guid? parentId, string query, bool isTree)
        {
            ParentId = parentId;
            Query = query;
            IsTree = isTree;
        }

        public bool IsTree { get; set; }
        
        public Guid? ParentId { get; set; }
        public string Query { get; set; }

    }
}

/*
 * Adds an Entity Framework Core migration whose Up step runs one raw SQL batch that creates or
 * replaces four reporting views: owner, cluster, tenant and cluster_quota. The views are built in
 * that order inside the batch, and the tenant view joins a [cluster] object by name. The views
 * combine identity tables with settings, deployment and environment data, and they drop rows
 * flagged as deleted. Down is empty, so rolling this migration back leaves the views in place.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240702092453_ResourceView")]
    public partial class ResourceView : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Inside every CASE the first matching branch wins, so putting a branch earlier
            // changes the result. The owner status is 2 when request_count equals n, the value
            // taken from the 'meta-balance' settings row named 'owner', and the name differs from
            // the marked literal; otherwise it comes from request_count mod n, with zero turned to
            // null and the value capped at 2 by least. For example, n = 5 and request_count = 6
            // gives 6 mod 5 = 1. In the cluster view, a TurnedOff workspace, a 'terminating'
            // status, or an 'error' or 'validation_error' status each give 2.
            migrationBuilder.Sql(@"
-- View Owner
CREATE OR ALTER VIEW [owner] AS
SELECT id, name,
       case when request_count = n and name <> @--name--@ then 2 else least(nullif(request_count mod n, 0), 2) end as status,
       login, control_member_id, created_date, u.*
FROM identity.owner u CROSS JOIN (SELECT [value] as n FROM settings WHERE type = 'meta-balance' and name = 'owner') v;

-- View Cluster: для кластеров status 2 (validation_error) — нужен в вариантах, не нужен в конфигурациях
CREATE OR ALTER VIEW [cluster] AS
SELECT c.id, c.name, login, deploy_owner as owner_account, portal_url, portal_admin, s.stand_id, term.id as schema_id, tmp.id as template_id,
       CASE 
        WHEN m.id is null and icon is null THEN null
        WHEN m.id is null THEN icon 
        WHEN icon is null THEN CONCAT('https://admin.portal.example/api/v1/deployment/Deployment/', m.id, '/Download/')
        ELSE icon
       END AS icon,
       c.tenant_key as email_pattern, create_time, c.created_date, c.ext_tag, c.status, c.version,
       d.name as namespace, 
       case when e.is_romb = 1 or k.ws_status = 'TurnedOff' then 2 when c.status = 'terminating' then 2 when c.status in ('error', 'validation_error') then 2 when m.namespace is null then 1 else 0 end as depoy_status,
       s.opening_time, s.closing_time, one_time_period, one_time_amount, year_amount, quarter_cnt, year_cnt, depoy_status_link, c.tenant_key, c.deleted, c.deleted_date
FROM [identity].cluster c LEFT JOIN settings s ON s.name = c.stand_id
                          LEFT JOIN tariff_plan f ON c.plan_tag = f.name LEFT JOIN tariff_term term ON f.tariff_term_id = term.id
                          LEFT JOIN [template] tmp ON term.template_id = tmp.id
                          LEFT JOIN (SELECT DISTINCT id, deploy_owner, portal_url, portal_admin, namespace FROM Environment WHERE type = 'Cluster' ) d ON c.id = d.id
                          LEFT JOIN (SELECT namespace, max(id) as id FROM Deployment WHERE type = 'Cluster' GROUP BY namespace) k ON k.namespace = d.namespace
                          LEFT JOIN (SELECT DISTINCT Namespace FROM (
                                            SELECT top 1 ws_namespace as Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 cr_namespace AS Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 PgHost as Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 es_namespace as Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 es_gui_namespace as Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 cnf_namespace as Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 ws_trace_namespace as Namespace FROM settings WHERE type = 'meta-balance'
                                            UNION ALL
                                            SELECT top 1 del_cm_namespace as Namespace FROM settings WHERE type = 'meta-balance'
                                            -- 1. obs-collector | import SQL
                                            UNION ALL 
                                            SELECT distinct namespace as Namespace FROM deployment WHERE deleted = 0 and type in ('ital.caseobservability', 'dbagent')
                                            -- 2. daily-observability | obs-collector | daily-collector
                                            UNION ALL 
                                            SELECT distinct namespace as Namespace FROM deployment WHERE deleted = 0 and type in ('dailyobservability', 'obscollector', 'daily_collector')
                                            -- 7. c2-rotation | c2-tenant-admin | redis | c-i-rotation
                                            UNION ALL 
                                            SELECT distinct namespace as Namespace FROM deployment WHERE deleted = 0 and type in ('c2rotation', 'c2tenantadmin', 'redis', 'c-irotation')
                                            -- 8. created_csi_integration | csi_integration
                                            UNION ALL 
                                            SELECT distinct namespace as Namespace FROM deployment WHERE deleted = 0 and type in ('createdcsiintegration', 'csiintegration')
                                            -- 9. local-portal | storybook | parity-portal | backport-portal
                                            UNION ALL 
                                            SELECT distinct namespace as Namespace FROM deployment WHERE deleted = 0 and type in ('localportal', 'storybook', 'parityportal', 'backportportal')
                                            -- 10. manage-help-data | monitoring-services | learning-center-mock | mock-loki-services
                                            UNION ALL 
                                            SELECT distinct namespace as Namespace FROM deployment WHERE deleted = 0 and type in ('managehelpdata', 'monitoringservices', 'learningcentermock', 'mocklokiservices')
                                    ) z
           ) e ON e.Namespace = d.[namespace]
     WHERE c.deleted = 0;

-- View Tenant
CREATE OR ALTER VIEW [tenant] AS
SELECT t.id, t.name, cluster_id, namespace, host, db, t.status, created_date, login, [password], t.deleted, busy, count_ka, t.create_time
  FROM tenant t INNER JOIN [cluster] c ON t.cluster_id = c.id
 WHERE t.deleted = 0 AND c.deleted = 0
   AND t.id NOT IN (SELECT id FROM bad_tenant);

-- View ClusterQuota
CREATE OR ALTER VIEW [cluster_quota] AS
SELECT a.room, a.cluster_id, a.s_name, a.description, a.s_type, a.s_opened, COALESCE(oc.s_state, N'∅') AS s_state
     , COALESCE(oc.q_ratio, 0) AS q_ratio, COALESCE(oc.q_limits, 0) AS q_limits, COALESCE(oc.q_wanted, 0) AS q_wanted
     , COALESCE(oc.l_ratio, 0) AS l_ratio, COALESCE(oc.l_limits, 0) AS l_limits, COALESCE(oc.l_wanted, 0) AS l_wanted
     , a.m_s_status, a.m_cr_status, COALESCE(oc.normalizer_status, N'∅') AS normalizer_status
FROM (SELECT room, cluster_id, deploy_owner AS description, [name] AS s_name, [status] AS s_type, create_time AS s_opened
           , ws_status AS m_s_status, cr_status AS m_cr_status, deleted
      FROM cluster) AS a
LEFT OUTER JOIN (SELECT c.[name], c.[state] AS s_state, b.c_id, b.q_ratio, b.q_limits, b.q_wanted, b.l_ratio, b.l_limits, b.l_wanted, b.normalizer_status
                 FROM (
                        SELECT n.c_id                                                           AS c_id
                             , STRING_AGG(n.[name], N',')                                       AS [name]
                             , N'[' + STRING_AGG(N'{' + n.q_ratio + N'}', N',') + N']'          AS q_ratio
                             , N'[' + STRING_AGG(N'{' + n.q_limits + N'}', N',') + N']'         AS q_limits
                             , N'[' + STRING_AGG(N'{' + n.q_wanted + N'}', N',') + N']'         AS q_wanted
                             , N'[' + STRING_AGG(N'{' + n.l_ratio + N'}', N',') + N']'          AS l_ratio
                             , N'[' + STRING_AGG(N'{' + n.l_limits + N'}', N',') + N']'         AS l_limits
                             , N'[' + STRING_AGG(N'{' + n.l_wanted + N'}', N',') + N']'         AS l_wanted
                             , N'[' + STRING_AGG(N'{' + n.normalizer_status + N'}', N',') + N']'  AS normalizer_status
                        FROM (
                            SELECT c.cluster_id                                              AS c_id
                                 , t.[name]                                                  AS [name]
                                 , json_query((SELECT CONVERT(VARCHAR(32), r.cpu_ratio)    FOR JSON PATH), N'$') AS q_ratio
                                 , json_query((SELECT CONVERT(VARCHAR(32), r.cpu_limits)   FOR JSON PATH), N'$') AS q_limits
                                 , json_query((SELECT CONVERT(VARCHAR(32), r.cpu_wanted)   FOR JSON PATH), N'$') AS q_wanted
                                 , json_query((SELECT CONVERT(VARCHAR(32), r.ram_ratio)    FOR JSON PATH), N'$') AS l_ratio
                                 , json_query((SELECT CONVERT(VARCHAR(32), r.ram_limits)   FOR JSON PATH), N'$') AS l_limits
                                 , json_query((SELECT CONVERT(VARCHAR(32), r.ram_wanted)   FOR JSON PATH), N'$') AS l_wanted
                                 , json_query((SELECT CONVERT(VARCHAR(32), e.normalizer_status)       FOR JSON PATH), N'$') AS normalizer_status
                            FROM Environment AS e INNER JOIN environment_type AS t ON e.[type] = t.[type]
                                                  INNER JOIN vcluster AS c ON e.cluster_id = c.cluster_id
                                                  INNER JOIN cluster_scale_config AS r ON r.cluster_id = c.id AND r.scale_type = N'horizontal'
                        ) AS n GROUP BY n.c_id
                      ) AS b INNER JOIN (
                        SELECT s.[name], s.cluster_id AS c_id, s.[state]
                        FROM (
                            select cluster_id, [state]
                              FROM deployment AS d
                             WHERE d.id = (
                            SELECT max(id) FROM deployment AS d1
                             WHERE d1.namespace = d.namespace and d1.deleted = 0 
                                   AND d1.type in ('ital.webserver', 'ital.caseobservability', 'ital.casereindexing', 'ital.casenormalizer', 'ital.caseprojectcreator', 'postgresql', 'minio', 'cr-admin', 'dbagent', 'dailyobservability', 'obscollector', 'daily_collector', 'redis', 'notificationscenter', 'camunda_bpmplus', 'admin', 'registration', 'csiintegration', 'createdcsiintegration', 'commercialproposal', 'xmlsigner', 'frontend_cmf', 'frontend_doc', 'commonui', 'mssql','id-admin')
                               ) 
                        )) AS d GROUP BY cluster_id, [name], [state]
                      ) AS s PIVOT (STRING_AGG(s.[state], N',') FOR s.[name] IN (
                      [ital.webserver], 
                      [ital.caseobservability], 
                      [ital.casereindexing], 
                      [ital.casenormalizer], 
                      [ital.caseprojectcreator], 
                      [cr-admin], 
                      [dbagent], 
                      [dailyobservability], 
                      [obscollector], 
                      [daily_collector], 
                      [redis], 
                      [notificationscenter], 
                      [camunda_bpmplus], 
                      [admin], 
                      [registration], 
                      [csiintegration], 
                      [createdcsiintegration], 
                      [commercialproposal], 
                      [xmlsigner], 
                      [frontend_cmf], 
                      [frontend_doc], 
                      [commonui], 
                      [postgresql], 
                      [minio], 
                      [mssql],
                      [id-admin]                      
                      )) AS c
                      ) AS c) AS oc ON a.name = oc.c_id COLLATE SQL_Latin1_General_CP1_CI_AS
 WHERE a.deleted = 0;
    ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}

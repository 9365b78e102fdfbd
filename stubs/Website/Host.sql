-- Stand-in portal's own tables (users, roles, the page's module instances and their settings),
-- their seed rows, and the functions the DotNetNuke stand-in calls (PostgreSQL).
create table Host_Users ("UserID" integer primary key, "Username" text not null, "FirstName" text, "LastName" text,
    "Email" text, "City" text, "IsSuperUser" boolean not null default false);
create table Host_Roles ("RoleID" integer primary key, "PortalID" integer not null, "RoleName" text not null);
create table Host_UserRoles ("UserID" integer not null, "RoleID" integer not null);
create table Host_Modules ("ModuleID" integer primary key, "TabID" integer not null, "TabModuleID" integer not null,
    "ModuleTitle" text, "FriendlyName" text not null);
create table Host_ModuleSettings ("ModuleID" integer, "SettingName" text, "SettingValue" text, primary key ("ModuleID", "SettingName"));
create table Host_TabModuleSettings ("TabModuleID" integer, "SettingName" text, "SettingValue" text, primary key ("TabModuleID", "SettingName"));

insert into Host_Users values
    (1, 'host', 'Host', 'Account', 'host@localhost', 'Hostville', true),
    (2, 'admin', 'Admin', 'Account', 'admin@localhost', 'Adminton', false),
    (3, 'user', 'Registered', 'User', 'user@localhost', 'Userburg', false);
insert into Host_Roles values (0, 0, 'Administrators'), (1, 0, 'Registered Users'), (2, 0, 'Subscribers');
insert into Host_UserRoles values (2, 0), (2, 1), (3, 1);
insert into Host_Modules values
    (1, 1, 1, 'Poll', 'EvmeNix'),
    (2, 1, 2, 'Slider', 'Slider'),
    (3, 1, 3, 'Slider Detail', 'SliderDetail');

create function Host_GetUser(integer) returns setof Host_Users language sql as $$
    select * from Host_Users where "UserID" = $1 $$;
create function Host_GetUsers() returns setof Host_Users language sql as $$
    select * from Host_Users order by "UserID" $$;
create function Host_GetRoles(integer) returns setof Host_Roles language sql as $$
    select * from Host_Roles where "PortalID" = $1 order by "RoleID" $$;
create function Host_GetUserRoles(integer, integer) returns table ("RoleName" text) language sql as $$
    select r."RoleName" from Host_Roles r join Host_UserRoles u on u."RoleID" = r."RoleID"
    where u."UserID" = $1 and r."PortalID" = $2 order by r."RoleID" $$;
create function Host_GetModule(integer) returns setof Host_Modules language sql as $$
    select * from Host_Modules where "ModuleID" = $1 $$;
create function Host_GetTabModules(integer) returns setof Host_Modules language sql as $$
    select * from Host_Modules where "TabID" = $1 order by "ModuleID" $$;
create function Host_GetModuleSettings(integer) returns table (n text, v text) language sql as $$
    select "SettingName", "SettingValue" from Host_ModuleSettings where "ModuleID" = $1 $$;
create function Host_GetTabModuleSettings(integer) returns table (n text, v text) language sql as $$
    select "SettingName", "SettingValue" from Host_TabModuleSettings where "TabModuleID" = $1 $$;
create function Host_UpdateModuleSetting(integer, text, text) returns void language sql as $$
    insert into Host_ModuleSettings values ($1, $2, $3)
    on conflict ("ModuleID", "SettingName") do update set "SettingValue" = $3 $$;
create function Host_UpdateTabModuleSetting(integer, text, text) returns void language sql as $$
    insert into Host_TabModuleSettings values ($1, $2, $3)
    on conflict ("TabModuleID", "SettingName") do update set "SettingValue" = $3 $$;

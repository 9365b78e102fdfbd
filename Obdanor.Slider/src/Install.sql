-- Slider module table and the functions its SqlDataProvider calls (PostgreSQL).
create table Obdanor_Slider (
    "ItemId" serial primary key,
    "ModuleId" integer not null,
    "Content" text,
    "CreatedByUser" integer,
    "CreatedDate" timestamp not null default now(),
    "ItemPath" text,
    "ItemTitle" text,
    "ItemSummary" text,
    "ItemDescription" text
);

create function Obdanor_GetSliders(integer) returns setof Obdanor_Slider language sql as $$
    select * from Obdanor_Slider where "ModuleId" = $1 order by "ItemId" $$;

create function Obdanor_GetSlider(integer, integer) returns setof Obdanor_Slider language sql as $$
    select * from Obdanor_Slider where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_AddSlider(integer, text, integer, text, text, text, text) returns void language sql as $$
    insert into Obdanor_Slider ("ModuleId", "Content", "CreatedByUser", "ItemPath", "ItemTitle", "ItemSummary", "ItemDescription")
    values ($1, $2, $3, $4, $5, $6, $7) $$;

create function Obdanor_UpdateSlider(integer, integer, text, integer, text, text, text, text) returns void language sql as $$
    update Obdanor_Slider set "Content" = $3, "CreatedByUser" = $4, "CreatedDate" = now(), "ItemPath" = $5, "ItemTitle" = $6, "ItemSummary" = $7, "ItemDescription" = $8
    where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_UpdateSliderWithOutItemPath(integer, integer, text, integer, text, text, text) returns void language sql as $$
    update Obdanor_Slider set "Content" = $3, "CreatedByUser" = $4, "CreatedDate" = now(), "ItemTitle" = $5, "ItemSummary" = $6, "ItemDescription" = $7
    where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_DeleteSlider(integer, integer) returns void language sql as $$
    delete from Obdanor_Slider where "ModuleId" = $1 and "ItemId" = $2 $$;

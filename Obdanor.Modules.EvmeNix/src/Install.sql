-- Poll module tables and the functions its SqlDataProvider calls (PostgreSQL).
create table Obdanor_EvmeNix (
    "ItemId" serial primary key,
    "ModuleId" integer not null,
    "Content" text,
    "CreatedByUser" integer,
    "CreatedDate" timestamp not null default now(),
    "PollTitle" text,
    "StartDate" timestamp,
    "EndDate" timestamp,
    "Question" text,
    "Information" text,
    "SelectionType" integer,
    "ResultSecurity" integer,
    "IsGraph" integer,
    "MaxBarGraphWidth" integer,
    "IsPostComment" integer,
    "IsCaptcha" integer,
    "CaptchaType" integer
);

create table Obdanor_EvmeNixQuesAns (
    "AnswerId" serial primary key,
    "Answer" text,
    "AnswerOrder" integer,
    "ModuleId" integer not null,
    "ItemId" integer not null
);

create table Obdanor_ZalnebexPollVote (
    "VoteId" serial primary key,
    "AnswerId" integer not null,
    "CreatedByUser" integer,
    "ModuleId" integer not null,
    "ItemId" integer not null,
    "IpAddress" text,
    "CreatedDate" timestamp not null default now()
);

create table Obdanor_ZalnebexPollComment (
    "CommentId" serial primary key,
    "CreatedByUser" integer,
    "Message" text,
    "Name" text,
    "Email" text,
    "Location" text,
    "ModuleId" integer not null,
    "ItemId" integer not null,
    "CreatedDate" timestamp not null default now()
);

create function Obdanor_GetEvmeNixs(integer) returns setof Obdanor_EvmeNix language sql as $$
    select * from Obdanor_EvmeNix where "ModuleId" = $1 order by "ItemId" $$;

create function Obdanor_GetEvmeNix(integer, integer) returns setof Obdanor_EvmeNix language sql as $$
    select * from Obdanor_EvmeNix where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_AddEvmeNix(integer, text, integer, text, timestamp, timestamp, text, text, integer, integer, integer, integer, integer, integer, integer) returns void language sql as $$
    insert into Obdanor_EvmeNix ("ModuleId", "Content", "CreatedByUser", "PollTitle", "StartDate", "EndDate", "Question", "Information", "SelectionType", "ResultSecurity", "IsGraph", "MaxBarGraphWidth", "IsPostComment", "IsCaptcha", "CaptchaType")
    values ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11, $12, $13, $14, $15) $$;

create function Obdanor_UpdateEvmeNix(integer, integer, text, integer, text, timestamp, timestamp, text, text, integer, integer, integer, integer, integer, integer, integer) returns void language sql as $$
    update Obdanor_EvmeNix set "Content" = $3, "CreatedByUser" = $4, "CreatedDate" = now(), "PollTitle" = $5, "StartDate" = $6, "EndDate" = $7, "Question" = $8, "Information" = $9,
        "SelectionType" = $10, "ResultSecurity" = $11, "IsGraph" = $12, "MaxBarGraphWidth" = $13, "IsPostComment" = $14, "IsCaptcha" = $15, "CaptchaType" = $16
    where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_DeleteEvmeNix(integer, integer) returns void language sql as $$
    delete from Obdanor_EvmeNix where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_GetEvmeNixQuesAnss(integer) returns setof Obdanor_EvmeNixQuesAns language sql as $$
    select * from Obdanor_EvmeNixQuesAns where "ModuleId" = $1 order by "ItemId", "AnswerOrder" $$;

create function Obdanor_GetEvmeNixQuesAns(integer, integer) returns setof Obdanor_EvmeNixQuesAns language sql as $$
    select * from Obdanor_EvmeNixQuesAns where "ModuleId" = $1 and "ItemId" = $2 order by "AnswerOrder" $$;

create function Obdanor_AddEvmeNixQuesAns(text, integer, integer, integer) returns void language sql as $$
    insert into Obdanor_EvmeNixQuesAns ("Answer", "AnswerOrder", "ModuleId", "ItemId") values ($1, $2, $3, $4) $$;

create function Obdanor_DeleteEvmeNixQuesAns(integer, integer) returns void language sql as $$
    delete from Obdanor_EvmeNixQuesAns where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_GetZalnebexPollVotes(integer) returns setof Obdanor_ZalnebexPollVote language sql as $$
    select * from Obdanor_ZalnebexPollVote where "ModuleId" = $1 order by "VoteId" $$;

create function Obdanor_GetZalnebexPollVote(integer, integer, integer) returns setof Obdanor_ZalnebexPollVote language sql as $$
    select * from Obdanor_ZalnebexPollVote where "ModuleId" = $1 and "ItemId" = $2 and "AnswerId" = $3 order by "VoteId" $$;

create function Obdanor_GetZalnebexPollComment(integer, integer) returns setof Obdanor_ZalnebexPollComment language sql as $$
    select * from Obdanor_ZalnebexPollComment where "ModuleId" = $1 and "ItemId" = $2 order by "CommentId" $$;

create function Obdanor_AddZalnebexPollVote(integer, integer, integer, integer, text) returns void language sql as $$
    insert into Obdanor_ZalnebexPollVote ("AnswerId", "CreatedByUser", "ModuleId", "ItemId", "IpAddress") values ($1, $2, $3, $4, $5) $$;

create function Obdanor_AddZalnebexPollComment(integer, text, text, text, text, integer, integer) returns void language sql as $$
    insert into Obdanor_ZalnebexPollComment ("CreatedByUser", "Message", "Name", "Email", "Location", "ModuleId", "ItemId") values ($1, $2, $3, $4, $5, $6, $7) $$;

create function Obdanor_GetEvmeNixQues(integer) returns setof Obdanor_EvmeNix language sql as $$
    select * from Obdanor_EvmeNix where "ModuleId" = $1 order by "ItemId" desc limit 1 $$;

create function Obdanor_GetZalnebexPollLastItemId() returns integer language sql as $$
    select max("ItemId") from Obdanor_EvmeNix $$;

create function Obdanor_GetZalnebexPollVoteCounts(integer, integer) returns integer language sql as $$
    select count(*)::integer from Obdanor_ZalnebexPollVote where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_GetZalnebexPollVoteCount(integer, integer, integer) returns integer language sql as $$
    select count(*)::integer from Obdanor_ZalnebexPollVote where "ModuleId" = $1 and "ItemId" = $2 and "AnswerId" = $3 $$;

create function Obdanor_GetEvmeNixAnswerOnly(integer, integer) returns table ("Answer" text) language sql as $$
    select "Answer" from Obdanor_EvmeNixQuesAns where "ModuleId" = $1 and "ItemId" = $2 order by "AnswerOrder" $$;

create function Obdanor_UpdateZalnebexPollDetail(integer, integer, text, timestamp, timestamp, text, text) returns void language sql as $$
    update Obdanor_EvmeNix set "PollTitle" = $3, "StartDate" = $4, "EndDate" = $5, "Question" = $6, "Information" = $7
    where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_UpdateZalnebexPollSetting(integer, integer, integer, integer, integer, integer, integer, integer, integer) returns void language sql as $$
    update Obdanor_EvmeNix set "SelectionType" = $3, "ResultSecurity" = $4, "IsGraph" = $5, "MaxBarGraphWidth" = $6, "IsPostComment" = $7, "IsCaptcha" = $8, "CaptchaType" = $9
    where "ModuleId" = $1 and "ItemId" = $2 $$;

create function Obdanor_GetEvmeNixUser(integer, integer, integer) returns setof Obdanor_ZalnebexPollVote language sql as $$
    select * from Obdanor_ZalnebexPollVote where "ModuleId" = $1 and "ItemId" = $2 and "CreatedByUser" = $3 order by "VoteId" $$;

create function Obdanor_GetZalnebexPollUserIp(integer, integer, text) returns setof Obdanor_ZalnebexPollVote language sql as $$
    select * from Obdanor_ZalnebexPollVote where "ModuleId" = $1 and "ItemId" = $2 and "IpAddress" = $3 order by "VoteId" $$;
